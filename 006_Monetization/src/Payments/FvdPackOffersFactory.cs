/*
 * Creates the three premium pack offers for the video downloader pack type from a subscription
 * prices provider: a short-period subscription, a long-period subscription and a one-time
 * unlimited offer. All of them use the currency read once at construction.
 */
using Monetization.Payments.PriceProvidersInterfaces;
using System.Collections.Generic;

namespace Monetization.Payments
{
	public class FvdPackOffersFactory : IFvdPackOffersFactory
	{
		private readonly Currency _currency;

		public FvdPackOffersFactory(IOfferCurrencyProvider offerCurrencyProvider)
		{
			// The currency is fixed when the factory is built. Offers created later keep it even
			// if the provider would now return another one.
			_currency = offerCurrencyProvider.GetCurrency();
		}

		public IEnumerable<IOffer> GetPremiumPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
		{
			var shortPeriodOffer = new SubscriptionOffer(subscriptionPricesProvider.GetShortPeriodPrice(),
				Products.FvdPremiumPackSubscriptionShortPeriod,
				PackType.DravotoVideoDownloader,
				OfferType.OneTimeSubscriptionOfferRegularPrice1Month, _currency);

			var longPeriodOffer = new SubscriptionOffer(subscriptionPricesProvider.GetLongPeriodPrice(),
				Products.FvdPremiumPackSubscriptionLongPeriod,
				PackType.DravotoVideoDownloader,
				OfferType.OneTimeSubscriptionOfferRegularPrice6Months, _currency);
			// The unlimited offer is a plain Offer, not a SubscriptionOffer, so it carries no
			// subscription terms.
			var unlimitedPeriodOffer = new Offer(subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				Products.DravotoVideoDownloader1YearPremiumPack,
				PackType.DravotoVideoDownloader,
				OfferType.OneTimeOfferRegularPriceUnlimited, _currency);

			// The order is short, long, unlimited, and callers that list the offers get them in
			// that order.
			return new IOffer[] {shortPeriodOffer, longPeriodOffer, unlimitedPeriodOffer};
		}
	}
}
