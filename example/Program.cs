/*
 * Exercises the libraries end to end in one pass. It checks for an update, sends three analytics
 * events through two senders, builds PayPal and FastSpring links for the exit offer, and tries to
 * activate a mega pack. One Host object supplies currency, prices, environment and key storage to
 * every library that asks for them. One HttpClient is shared by the settings fetch, the senders
 * and the PayPal generator. Analytics must exist before the PayPal link generator, which takes it.
 */
using System;
using System.Globalization;
using System.Net.Http;
using Analytics;
using Analytics.AnalyticsProperties;
using Analytics.Dravoto;
using Analytics.Events.FVC;
using Analytics.Funnels;
using Analytics.UserBehaviour;
using Common.Tools;
using Common.Tools.License;
using FmUpdater;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.Payments.DefaultPaymentUriProviders;
using Monetization.Payments.PriceProvidersInterfaces;
using Stubs;

namespace Example
{
    /// <summary>
    /// Uses the libraries as a host application would, against the stand-in server from stubs/.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Every route below is built by appending a path to this base, so it must end with a
        /// slash.
        /// </summary>
        private const string Server = "http://127.0.0.1:8080/";

        public static void Main()
        {
            var status = AppUpdater.CheckForUpdate(AppType.VideoConverter, new Version(5, 0, 2), CultureInfo.GetCultureInfo("en-US"));
            Console.WriteLine($"Update check: {status}, newest version {AppUpdater.UpdateInformation.AppVersion}");

            var http = new HttpClient();
            // These properties must be fetched first, because properties.UserBehaviour is handed
            // to the second sender.
            var properties = new AnalyticsPropertiesProvider(http, new Uri(Server + "analytics-settings"))
                .GetAnalyticsProperties(new AnalyticsProperties());
            // Each event goes to both senders in the array; the session id is a new Guid on each
            // run.
            var analytics = new Analytics.Analytics(false, new IAnalyticsSender[]
            {
                new FunnelEventSender(new AccumulativeHttpSender(http, new Uri(Server + "collect"), 10),
                    "user-1", Guid.NewGuid().ToString(), "FVC", new ElapsedTimer()),
                new DravotoAnalyticsSender(http, Server + "events", "user-1", properties.UserBehaviour)
            });
            analytics.HandleEvent(new ConvertWithFileEvent(new { Format = "mp4" }));
            analytics.HandleEvent(new ShowMainWindowFirstTimeEvent());
            analytics.HandleEvent(new CloseApplicationEvent());
            Console.WriteLine("Analytics: events sent, see received.log beside the stand-in server");

            var host = new Host();
            var exitOffer = new PackOffersFactory(host).GetPackThroughExitOffer(host, host);
            // Both link generators below read this same payment, so they share one session Guid.
            var payment = new PaymentInfo(Guid.NewGuid(), exitOffer);
            Console.WriteLine($"Exit offer {exitOffer.Product}: {exitOffer.Price} {exitOffer.Currency.ToCurrencyCode()}");
            Console.WriteLine("PayPal: " + new PayPalLinkGenerator(host, analytics, http, "en").GenerateLinkFor(payment));
            Console.WriteLine("FastSpring: " + new FvcFastSpringLinkGenerator("US", host,
                new ProductUpdaterDirectContextualCommerceUriProvider(host)).GenerateLinkFor(payment));

            // RefusingLicenseChecker returns IsKeyValid false for every key, so CanAcceptKey is
            // false for this key too.
            var megaPack = new MegaPack(host, new RefusingLicenseChecker());
            megaPack.Activate("MEGA-0000-0000");
            Console.WriteLine($"Mega pack installed with a key the licence server refuses: {megaPack.IsInstalled}");
        }

        /// <summary>
        /// What the host application hands in: its currency, prices, environment and key storage.
        /// </summary>
        private class Host : IOfferCurrencyProvider, IUnlimitedPriceProvider, IDiscountAmountProvider, IEnvironmentProvider,
            IWebPaymentAnalyticsSender, ILicenseStorage
        {
            /// <summary>
            /// The key lives only in memory: Read returns null until Save is called, and Delete
            /// sets it back to null, so nothing survives the process.
            /// </summary>
            private string _key;
            /// <summary>
            /// Fixed answers: every offer is priced in US dollars at 24.95 with a discount amount
            /// of 10, against production.
            /// </summary>
            public Currency GetCurrency() => Currency.Usd;
            public decimal GetUnlimitedPrice() => 24.95m;
            public decimal GetDiscountAmount() => 10m;
            public EnvironmentType GetEnvironment() => EnvironmentType.Production;
            /// <summary>
            /// Generated payment links are not reported anywhere.
            /// </summary>
            public void SendPaymentLinkGenerated(Guid paymentSessionId, string link) { }
            public string Read() => _key;
            public void Save(string key) => _key = key;
            public void Delete() => _key = null;
        }
    }
}
