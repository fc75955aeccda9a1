/*
 * Turns a product, price, discount and buyer country into a payment link by handing them to an
 * injected URI provider. It then reports the link, with the payment session, to the analytics
 * sender before returning it. The session should be set with SetPaymentSessionGuid before
 * GenerateLink; otherwise Guid's default value is sent as both the referrer and the analytics id.
 */
using System;
using System.Globalization;
using Monetization.Payments.DefaultPaymentUriProviders;

namespace Monetization.Payments
{
    /// <summary>
    /// Builds a FastSpring contextual-commerce link through the URI provider. The discount is taken off
    /// the price, and the payment session goes as the referrer. The analytics sender hears of each link.
    /// </summary>
    public class DirectContextualCommercePayment
    {
        private readonly IWebPaymentAnalyticsSender _webPaymentAnalyticsSender;
        private readonly decimal _price;
        private readonly IUriProvider _uriProvider;
        private readonly string _productId;
        private readonly string _country;
        private readonly decimal _discount;
        private Guid _paymentSessionGuid;

        public DirectContextualCommercePayment(IWebPaymentAnalyticsSender webPaymentAnalyticsSender, decimal price,
            IUriProvider uriProvider, string productId, string country, decimal discount)
        {
            _webPaymentAnalyticsSender = webPaymentAnalyticsSender;
            _price = price;
            _uriProvider = uriProvider;
            _productId = productId;
            _country = country;
            _discount = discount;
        }

        public void SetPaymentSessionGuid(Guid paymentSessionGuid)
        {
            _paymentSessionGuid = paymentSessionGuid;
        }

        public string GenerateLink()
        {
            // The price is sent as price minus discount, with two decimals and a dot whatever the
            // culture. For example, price 29.99 with discount 10 gives "19.99".
            var link = _uriProvider.ProvideUri(new PaymentQueryParametersModel
            {
                ProductName = _productId,
                Price = (_price - _discount).ToString("0.00", CultureInfo.InvariantCulture),
                Country = _country,
                Referrer = _paymentSessionGuid.ToString()
            }).AbsoluteUri;
            // The absolute link is reported before it is returned, so each generated link reaches
            // analytics even if the caller drops it.
            _webPaymentAnalyticsSender.SendPaymentLinkGenerated(_paymentSessionGuid, link);
            return link;
        }
    }
}
