/*
 * Host-side implementations of the pricing, currency, environment and analytics interfaces that
 * the library under test calls. Prices returns fixed values, the currency and environment
 * providers return public fields a test may change, and the two analytics recorders keep every
 * call in order for later assertions.
 */
using System;
using System.Collections.Generic;
using Analytics;
using Common.Tools;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;

namespace Tests.Helpers
{
    /// <summary>
    /// The prices a host would hand in: a weekly plan at 0.95 then 4.95, a monthly one at 9.95 then
    /// 14.95, a lifetime pack at 39.95, their crossed-out prices, a discount of 50% to 19.95, an exit
    /// offer at 24.95 and an exit discount of 10.
    /// </summary>
    public class Prices : ISubscriptionPricesProvider, ICrossedOutSubscriptionPricesProvider, IDiscountPriceProvider,
        IUnlimitedPriceProvider, IDiscountAmountProvider
    {
        /// <summary>
        /// Short period means 1 unit of W, long period 1 unit of M; the initial prices are lower
        /// than the regular ones that follow.
        /// </summary>
        public decimal GetInitialShortPeriodPrice() => 0.95m;
        public decimal GetShortPeriodPrice() => 4.95m;
        public int GetShortPeriodLength() => 1;
        public string GetShortPeriodUnit() => "W";
        public decimal GetInitialLongPeriodPrice() => 9.95m;
        public decimal GetLongPeriodPrice() => 14.95m;
        public int GetLongPeriodLength() => 1;
        public string GetLongPeriodUnit() => "M";
        public decimal GetUnlimitedPeriodPrice() => 39.95m;
        public decimal GetCrossedOutShortPeriodPrice() => 9.95m;
        public decimal GetCrossedOutLongPeriodPrice() => 19.95m;
        public decimal GetCrossedOutUnlimitedPeriodPrice() => 79.95m;
        public decimal GetDiscountPrice() => 19.95m;
        public int GetDiscount() => 50;
        /// <summary>
        /// This is the exit offer's price, distinct from GetUnlimitedPeriodPrice.
        /// </summary>
        public decimal GetUnlimitedPrice() => 24.95m;
        public decimal GetDiscountAmount() => 10m;
    }

    public class CurrencyProvider : IOfferCurrencyProvider
    {
        /// <summary>
        /// A public field, so a test can switch the currency before the code under test reads it.
        /// </summary>
        public Currency Currency = Currency.Usd;
        public Currency GetCurrency() => Currency;
    }

    public class EnvironmentProvider : IEnvironmentProvider
    {
        /// <summary>
        /// Production by default; a test may change it to reach other environment branches.
        /// </summary>
        public EnvironmentType Environment = EnvironmentType.Production;
        public EnvironmentType GetEnvironment() => Environment;
    }

    public class RecordingAnalytics : IAnalytics
    {
        public readonly List<IEvent> Events = new List<IEvent>();
        /// <summary>
        /// Records every event in order and never rejects one, unlike Analytics, which throws when
        /// no sender maps an event.
        /// </summary>
        public void HandleEvent(IEvent e) => Events.Add(e);
    }

    public class WebPaymentAnalytics : IWebPaymentAnalyticsSender
    {
        public readonly List<(Guid Session, string Link)> Links = new List<(Guid, string)>();
        /// <summary>
        /// Keeps each payment session id with its link, in call order.
        /// </summary>
        public void SendPaymentLinkGenerated(Guid paymentSessionId, string link) => Links.Add((paymentSessionId, link));
    }
}
