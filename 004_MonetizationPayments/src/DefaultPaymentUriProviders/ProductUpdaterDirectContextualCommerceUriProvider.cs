/*
 * Builds a contextual-commerce Uri from payment query parameters. The constructor asks the
 * environment provider once, so the staging or production host stays fixed for the instance's
 * lifetime. ProvideUri then sets the /ContextualCommerce path and a form-encoded query of country,
 * price, productName and referrer.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Common.Tools;

namespace Monetization.Payments.DefaultPaymentUriProviders
{
    public class ProductUpdaterDirectContextualCommerceUriProvider : IUriProvider
    {
        readonly Uri _baseUri;
        readonly bool _isTestMode;


        public ProductUpdaterDirectContextualCommerceUriProvider(IEnvironmentProvider environmentProvider)
        {
            // Any environment other than Production selects the staging host.
            _isTestMode = environmentProvider.GetEnvironment() != EnvironmentType.Production;
            _baseUri = _isTestMode ? new Uri("http://staging-direct.shop.example") : new Uri("https://direct.shop.example");
        }


        public Uri ProvideUri(PaymentQueryParametersModel queryParameters)
        {
            return ProvideContextualCommerceUri(queryParameters);
        }


        Uri ProvideContextualCommerceUri(PaymentQueryParametersModel queryParameters)
        {
            var parametersDictionary = new Dictionary<string, string>
            {
                {"country", queryParameters.Country},
                {"price", queryParameters.Price},
                {"productName", queryParameters.ProductName},
                {"referrer", queryParameters.Referrer}
            };

            // Form encoding turns a space in a value into '+', and Result waits synchronously for
            // the encoded string.
            return new UriBuilder(_baseUri)
            {
                Path = "/ContextualCommerce",
                Query = new FormUrlEncodedContent(parametersDictionary).ReadAsStringAsync().Result,
            }.Uri;
        }
    }
}
