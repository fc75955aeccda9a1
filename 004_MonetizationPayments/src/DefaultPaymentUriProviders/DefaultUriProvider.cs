using System;

namespace Monetization.Payments.DefaultPaymentUriProviders
{
    /// <summary>
    /// The fallback link: the same address for every query.
    /// </summary>
    public class DefaultUriProvider : IUriProvider
    {
        private readonly Uri _uri;

        public DefaultUriProvider(Uri uri)
        {
            _uri = uri;
        }

        public Uri ProvideUri(PaymentQueryParametersModel queryParameters)
        {
            return _uri;
        }
    }
}
