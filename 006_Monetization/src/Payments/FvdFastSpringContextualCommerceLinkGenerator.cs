/*
 * Builds direct contextual-commerce payment links for premium pack products and maps each product
 * to a store id through its own switch. Each call creates a URI provider from the stored
 * environment provider and passes a discount of zero. The payment session id is set before the
 * link is generated.
 */
using System;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;

namespace Monetization.Payments
{
	public class FvdFastSpringContextualCommerceLinkGenerator : ILinkGenerator
	{
		private readonly string _country;
		private readonly IWebPaymentAnalyticsSender _webPaymentAnalyticsSender;
		private readonly IEnvironmentProvider _environmentProvider;

		public FvdFastSpringContextualCommerceLinkGenerator(string country, IWebPaymentAnalyticsSender webPaymentAnalyticsSender,
			IEnvironmentProvider environmentProvider)
		{
			_country = country;
			_webPaymentAnalyticsSender = webPaymentAnalyticsSender;
			_environmentProvider = environmentProvider;
		}

		public string GenerateLinkFor(IPaymentInfo paymentInfo)
		{
			// The URI provider is rebuilt on every call from the environment provider, not kept in
			// a field, so it reflects the environment at the time of the call.
			IUriProvider contextualCommerceUriProvider = new ProductUpdaterDirectContextualCommerceUriProvider(_environmentProvider);
			var paymentBuilder = new DirectContextualCommercePayment(_webPaymentAnalyticsSender,
				paymentInfo.Offer.TotalPrice, contextualCommerceUriProvider, GetProductId(paymentInfo.Offer.Product), _country, 0);
			paymentBuilder.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
			return paymentBuilder.GenerateLink();
		}

		private static string GetProductId(Products product)
		{
			switch (product)
			{
				// The three sale products share one store id, so the generated link cannot tell
				// them apart.
				case Products.PremiumPackSale:
				case Products.FvdPremiumPackSale:
				case Products.PremiumPackSale3:
					return "premiumpacksale";
				case Products.DravotoVideoDownloader1YearPremiumPack:
					return "dravotovideodownloaderpremiumpackunlimited";
				case Products.DravotoVideoDownloader1YearPremiumPackOneTime:
					return "dravotovideodownloaderpremiumpack1year";
				case Products.PremiumConversion:
					return "premiumconversionunlimited";
				case Products.PremiumConversion1Year:
					return "premiumconversion1year";
				case Products.FvdPremiumPackUnlimited:
					return "fvdpremiumpackunlimited";
				case Products.FvdPremiumPack1Year:
					return "fvdpremiumpack1year";
				case Products.FvdPremiumPack:
					return "fvdpremiumpack";
				// The ids of these two subscription products differ from the ids the PayPal
				// generator uses for the same products.
				case Products.DravotoVideoDownloaderRemoveBranding1MonthSubscription:
					return "dravotovideodownloaderremovebranding1month";
				case Products.DravotoVideoDownloaderPremiumPack1MonthSubscription:
					return "dravotovideodownloaderpremiumpack1month";
				case Products.FvdPremiumPackSubscriptionShortPeriod:
					return "fvd-premium-pack-subscription-1-month";
				case Products.FvdPremiumPackSubscriptionLongPeriod:
					return "fvd-premium-pack-subscription-6-months";
				// None throws InvalidOperationException. Any product not listed, even one another
				// generator supports, throws ArgumentOutOfRangeException.
				case Products.None:
					throw new InvalidOperationException("Unknown product");
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
