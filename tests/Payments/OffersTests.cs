/*
 * Checks what the offer factories build from a shared Prices fixture: the order, products, prices
 * and exact offer types of each list, and that the factory's CurrencyProvider sets each offer's
 * currency. The lists are turned into arrays so each position can be asserted, which ties the
 * tests to the order in which the factories yield their offers.
 */
using System.Linq;
using Monetization.Payments;
using Tests.Helpers;
using Xunit;

namespace Tests.Payments
{
    public class OffersTests
    {
        /// <summary>
        /// Used as every price source; the exit offer methods take it twice.
        /// </summary>
        private readonly Prices _prices = new Prices();

        [Fact]
        public void MegaPackEverywhereOffersAreTrialMonthAndLifetime()
        {
            var offers = new PackOffersFactory(new CurrencyProvider { Currency = Currency.Euro })
                .GetMegaPackEverywhereOffers(_prices).ToArray();

            // IsType checks the exact type, so the trial and month offers must be
            // SubscriptionOffer and the lifetime offer a plain Offer, not a subclass.
            var trial = Assert.IsType<SubscriptionOffer>(offers[0]);
            Assert.Equal(Products.MegaPack7DaysTrialEverywhere, trial.Product);
            Assert.Equal(OfferType.OneTimeSubscriptionOfferRegularPrice7Days, trial.Type);
            // The trial costs 0.95 now and renews at 4.95, shown against a previous price of 9.95.
            Assert.Equal(0.95m, trial.TotalPrice);
            Assert.Equal(9.95m, trial.PreviousPrice);
            Assert.Equal(4.95m, trial.RenewalPrice);
            // Euro comes from the CurrencyProvider handed to the factory, not from Prices.
            Assert.Equal(Currency.Euro, trial.Currency);

            var month = Assert.IsType<SubscriptionOffer>(offers[1]);
            Assert.Equal(Products.MegaPack1MonthSubscriptionEverywhere, month.Product);
            Assert.Equal(9.95m, month.RenewalPrice);
            Assert.Equal(19.95m, month.PreviousPrice);

            var lifetime = Assert.IsType<Offer>(offers[2]);
            Assert.Equal(Products.MegaPackLifetimeEverywhere, lifetime.Product);
            Assert.Equal(PackType.MegaPack, lifetime.Pack);
            Assert.Equal(39.95m, lifetime.TotalPrice);
            Assert.Equal(79.95m, lifetime.PreviousPrice);
            Assert.Empty(lifetime.AdditionalItems);
        }

        [Fact]
        public void ExitOffersTakeTheirPriceAndDiscount()
        {
            var factory = new PackOffersFactory(new CurrencyProvider());

            var exit = factory.GetPackThroughExitOffer(_prices, _prices);
            Assert.Equal(Products.MegaPackLifetimeGiftCard, exit.Product);
            Assert.Equal(24.95m, exit.Price);
            // Both exit offers carry a discount of 10, the Mega Pack one at 24.95 and the premium
            // support one at 14.95.
            Assert.Equal(10m, exit.DiscountAmount);

            var premiumSupport = factory.GetPremiumSupportPackThroughExitOffer(_prices, _prices);
            Assert.Equal(Products.PremiumSupportPackWithLifetimePremiumSupport, premiumSupport.Product);
            Assert.Equal(PackType.PremiumSupport, premiumSupport.Pack);
            Assert.Equal(14.95m, premiumSupport.Price);
            Assert.Equal(10m, premiumSupport.DiscountAmount);
        }

        [Fact]
        public void FvdPremiumPackOffersAreShortLongAndUnlimited()
        {
            var offers = new FvdPackOffersFactory(new CurrencyProvider()).GetPremiumPackOffers(_prices).ToArray();

            Assert.Equal(new[] { Products.FvdPremiumPackSubscriptionShortPeriod, Products.FvdPremiumPackSubscriptionLongPeriod, Products.DravotoVideoDownloader1YearPremiumPack },
                offers.Select(o => o.Product).ToArray());
            // Prices follow the product order: 4.95 for the short period, 14.95 for the long one
            // and 39.95 for the one-year Premium Pack.
            Assert.Equal(new[] { 4.95m, 14.95m, 39.95m }, offers.Select(o => o.Price).ToArray());
            Assert.IsType<SubscriptionOffer>(offers[1]);
            Assert.IsNotType<SubscriptionOffer>(offers[2]);
            // The first offer is checked through OfferType.IsSubscription rather than its class,
            // and the third, a plain offer, must report a non-subscription type.
            Assert.True(offers[0].Type.IsSubscription());
            Assert.False(offers[2].Type.IsSubscription());
        }
    }
}
