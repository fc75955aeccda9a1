/*
 * Builds a direct contextual-commerce payment link. The product id comes from the canonical
 * mapping, the country and URI provider from the constructor, and the offer supplies the total
 * price and session id. A discount chosen by product is passed along with them.
 */
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;

namespace Monetization.Payments
{
	public class FvcFastSpringLinkGenerator : ILinkGenerator
	{
		private readonly string _country;
		private readonly IWebPaymentAnalyticsSender _webPaymentAnalyticsSender;
		private readonly IUriProvider _contextualCommerceUriProvider;

		public FvcFastSpringLinkGenerator(string country,
			IWebPaymentAnalyticsSender webPaymentAnalyticsSender,
			IUriProvider contextualCommerceUriProvider)
		{
			_country = country;
			_webPaymentAnalyticsSender = webPaymentAnalyticsSender;
			_contextualCommerceUriProvider = contextualCommerceUriProvider;
		}

		public string GenerateLinkFor(IPaymentInfo paymentInfo)
		{
			var product = paymentInfo.Offer.Product;
			// Unlike the other generators in this folder, no product switch here throws. Which
			// products are accepted depends on GetCanonicalProductId.
			var paymentBuilder = new DirectContextualCommercePayment(_webPaymentAnalyticsSender, paymentInfo.Offer.TotalPrice,
				_contextualCommerceUriProvider, OfferNameToCanonicalProductIdMapping.GetCanonicalProductId(product), _country,
				GetDiscountAmountForProduct(paymentInfo.Offer.Product));
			paymentBuilder.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
			return paymentBuilder.GenerateLink();
		}

		private decimal GetDiscountAmountForProduct(Products product)
		{
			// Only the 19 promo gift card product gets a discount, of 19. Every other product
			// passes 0.
			return product == Products.MegaPackLifetimeGiftCard19Promo ? 19 : 0;
		}
	}
}
