/*
 * Creates mega pack offers: three "everywhere" offers with crossed-out prices, and single exit
 * offers for the mega pack and the premium support pack. The provider passed to each call supplies
 * the prices, and the currency comes from the provider given at construction.
 */
using System.Collections.Generic;
using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments
{
	public class PackOffersFactory : IPackOffersFactory
	{
		private readonly Currency _currency;

		public PackOffersFactory(IOfferCurrencyProvider offerCurrencyProvider)
		{
			_currency = offerCurrencyProvider.GetCurrency();
		}

		public IEnumerable<IOffer> GetMegaPackEverywhereOffers(
			ISubscriptionPricesProvider subscriptionPricesProvider)
		{
			// The cast throws InvalidCastException unless the provider passed in also implements
			// ICrossedOutSubscriptionPricesProvider. Both variables refer to the same object.
			var pricesProvider = (ICrossedOutSubscriptionPricesProvider) subscriptionPricesProvider;
			var unlimited = new Offer(
				subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				GetMegaPackUnlimited(),
				PackType.MegaPack,
				OfferType.OneTimeOfferRegularPriceUnlimited,
				_currency,
				crossedOutPrice: pricesProvider.GetCrossedOutUnlimitedPeriodPrice()
				);
			// The trial's first charge is the initial short-period price; later charges are the
			// regular short-period price. Its crossed-out price is the short-period one.
			var trial = new SubscriptionOffer(
				subscriptionPricesProvider.GetInitialShortPeriodPrice(),
				GetMegaPackTrial(),
				PackType.MegaPack,
				OfferType.OneTimeSubscriptionOfferRegularPrice7Days,
				_currency,
				crossedOutPrice: pricesProvider.GetCrossedOutShortPeriodPrice(),
				recurringPrice: subscriptionPricesProvider.GetShortPeriodPrice());
			// Unlike the trial, the one-month offer sets no recurring price. It uses the initial
			// long-period price and the crossed-out long-period price.
			var oneMonth = new SubscriptionOffer(
				subscriptionPricesProvider.GetInitialLongPeriodPrice(),
				GetMegaPackOneMonth(),
				PackType.MegaPack,
				OfferType.OneTimeSubscriptionOfferRegularPrice1Month,
				_currency,
				crossedOutPrice: pricesProvider.GetCrossedOutLongPeriodPrice());
			// Offers are returned as trial, one month, unlimited, which is not the order they were
			// created in.
			return new IOffer[] {trial, oneMonth, unlimited};
		}

		private static Products GetMegaPackOneMonth()
		{
			return Products.MegaPack1MonthSubscriptionEverywhere;
		}

		private static Products GetMegaPackTrial()
		{
			return Products.MegaPack7DaysTrialEverywhere;
		}

		private static Products GetMegaPackUnlimited()
		{
			return Products.MegaPackLifetimeEverywhere;
		}

		private static Products GetMegaPackExitOffer()
		{
			return Products.MegaPackLifetimeGiftCard;
		}

		private static Products GetPremiumSupportPackExitOffer()
		{
			return Products.PremiumSupportPackWithLifetimePremiumSupport;
		}

		/// <summary>
		/// The exit offer sells the gift card product as a one-time unlimited mega pack. Both its
		/// price and its discount come from the providers passed in.
		/// </summary>
		public IOffer GetPackThroughExitOffer(IUnlimitedPriceProvider exitOfferPriceProvider,
			IDiscountAmountProvider exitOfferDiscountAmountProvider)
		{
			return new Offer(exitOfferPriceProvider.GetUnlimitedPrice(),
				GetMegaPackExitOffer(),
				PackType.MegaPack, OfferType.OneTimeOfferRegularPriceUnlimited,
				_currency,
				discountAmount: exitOfferDiscountAmountProvider.GetDiscountAmount());
		}

		public IOffer GetPremiumSupportPackThroughExitOffer(IUnlimitedPriceProvider exitOfferPriceProvider,
			IDiscountAmountProvider discountAmountProvider)
		{
			// The price of 14.95 and the discount of 10 are literals in this method, in the
			// factory's currency.
			return new Offer(14.95m,
				GetPremiumSupportPackExitOffer(),
				PackType.PremiumSupport,
				OfferType.OneTimeOfferRegularPriceUnlimited,
				_currency,
				discountAmount: 10m);
		}
	}
}
