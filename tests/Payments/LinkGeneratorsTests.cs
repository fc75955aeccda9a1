/*
 * Checks each payment link generator against a fixed session and offer: the FastSpring generators
 * must build their store URL from product, price, currency and session, and the PayPal generator
 * must ask a payment server for its link. The payment server is a RecordingHandler behind a real
 * HttpClient, so a test can set its answer and read back the request the generator sent. Payment
 * builds the PaymentInfo that every test feeds in, and PaymentServerQuery turns the first recorded
 * request into a name-value map. Failing or unusable server answers must lead to a fallback link
 * plus one error event per call.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Collections.Generic;
using System.Linq;
using Analytics.Events.FVC;
using Common.Tools;
using Monetization.Payments;
using Monetization.Payments.DefaultPaymentUriProviders;
using Tests.Helpers;
using Xunit;

namespace Tests.Payments
{
    public class LinkGeneratorsTests
    {
        /// <summary>
        /// One session id per test instance; xUnit creates a new instance for every test, so the
        /// recorded requests, links and events also start empty each time.
        /// </summary>
        private readonly Guid _session = Guid.NewGuid();
        /// <summary>
        /// Collects (session, link) pairs from the contextual commerce generators, in the order the
        /// links were generated.
        /// </summary>
        private readonly WebPaymentAnalytics _webPaymentAnalytics = new WebPaymentAnalytics();
        /// <summary>
        /// Receives the PayPal generator's events; the tests expect it empty when the server
        /// returns a usable link and one PaymentUrlRequestErrorEvent per fallback.
        /// </summary>
        private readonly RecordingAnalytics _analytics = new RecordingAnalytics();
        /// <summary>
        /// Stands in for the payment server: the PayPal generator's HttpClient sends through it,
        /// Requests keeps what was sent and Answer decides the response.
        /// </summary>
        private readonly RecordingHandler _paymentServer = new RecordingHandler();

        /// <summary>
        /// Defaults to a 29.95 USD Mega Pack one-time unlimited offer, so a test names only the
        /// product and, where it matters, the price.
        /// </summary>
        private PaymentInfo Payment(Products product, decimal price = 29.95m, PackType pack = PackType.MegaPack) =>
            new PaymentInfo(_session, new Offer(price, product, pack, OfferType.OneTimeOfferRegularPriceUnlimited, Currency.Usd));

        /// <summary>
        /// Every PayPal generator gets culture "de" and a fresh Prices; a null defaultLink leaves
        /// it on its built-in fallback link, which the fallback test compares with a given one.
        /// </summary>
        private PayPalLinkGenerator PayPal(string defaultLink = null) =>
            new PayPalLinkGenerator(new EnvironmentProvider(), _analytics, new HttpClient(_paymentServer), "de", new Prices(), defaultLink);

        /// <summary>
        /// Reads only the first recorded request: strips the leading '?', splits on '&amp;' and
        /// then on '=', and unescapes the values but not the names. ToDictionary throws on a
        /// repeated name and a pair without '=' fails on pair[1], so these tests depend on each
        /// parameter being sent once with a value.
        /// </summary>
        private Dictionary<string, string> PaymentServerQuery() =>
            _paymentServer.Requests[0].Uri.Query.TrimStart('?').Split('&').Select(pair => pair.Split('='))
                .ToDictionary(pair => pair[0], pair => Uri.UnescapeDataString(pair[1]));

        [Fact]
        public void FacLinksAreFastSpringOneStepAndTestStoreLinks()
        {
            var payment = Payment(Products.DravotoAudioConverterUnlimited, 19.95m);

            // Both FAC links must carry the same price, currency and session, with the session id
            // also used as referrer; only the store path differs, instant for the one-step
            // generator and test/product for the PayPal-enabled one.
            Assert.Equal($"https://sites.shop.example/dravoto/instant/dravotoaudioconverterinfinitepackunlimited?price=19.95&currency=USD&referrer={_session}&session={_session}",
                new FacFastSpringLinkGenerator().GenerateLinkFor(payment));
            Assert.Equal($"https://sites.shop.example/dravoto/test/product/dravotoaudioconverterinfinitepack1yearppt?price=19.95&currency=USD&referrer={_session}&session={_session}",
                new FacFastspringWithPaypalLinkGenerator().GenerateLinkFor(Payment(Products.DravotoAudioConverter1Year, 19.95m)));
        }

        [Fact]
        public void FvcContextualCommerceLinkTakesThe19PromoDiscountOffThePrice()
        {
            // The country code comes from the constructor and the URL base from the contextual
            // commerce provider.
            var generator = new FvcFastSpringLinkGenerator("DE", _webPaymentAnalytics,
                new ProductUpdaterDirectContextualCommerceUriProvider(new EnvironmentProvider()));

            // Both products use the default price of 29.95: the 19 promo gift card is expected at
            // 29.95 - 19 = 10.95, while the lifetime product keeps the full 29.95.
            var link = generator.GenerateLinkFor(Payment(Products.MegaPackLifetimeGiftCard19Promo));
            var lifetime = generator.GenerateLinkFor(Payment(Products.MegaPackLifetimeEverywhere));

            Assert.Equal($"https://direct.shop.example/ContextualCommerce?country=DE&price=10.95&productName=dravoto-mega-pack-weekly-subscription-gift-card&referrer={_session}", link);
            Assert.Contains("price=29.95&productName=dravoto-mega-pack-lifetime&", lifetime);
            // Each generated link is also reported with its session, the promo link first.
            Assert.Equal((_session, link), _webPaymentAnalytics.Links[0]);
        }

        [Fact]
        public void FvdContextualCommerceLinkFollowsTheEnvironment()
        {
            // Staging is set on the provider and the expected link uses the http staging host, so
            // the host follows the provider's Environment rather than a fixed address.
            var generator = new FvdFastSpringContextualCommerceLinkGenerator("US", _webPaymentAnalytics,
                new EnvironmentProvider { Environment = EnvironmentType.Staging });

            var link = generator.GenerateLinkFor(Payment(Products.FvdPremiumPackSale, 9.95m));

            Assert.Equal($"http://staging-direct.shop.example/ContextualCommerce?country=US&price=9.95&productName=premiumpacksale&referrer={_session}", link);
            Assert.Single(_webPaymentAnalytics.Links);
        }

        [Fact]
        public void ProductsWithoutAnIdThrow()
        {
            var contextualCommerce = new ProductUpdaterDirectContextualCommerceUriProvider(new EnvironmentProvider());
            // Every generator kind, PayPal included, must reject the same two products in the same
            // way: Products.None with InvalidOperationException and FrfExitOffer with
            // ArgumentOutOfRangeException.
            ILinkGenerator[] generators =
            {
                new FacFastSpringLinkGenerator(), new FacFastspringWithPaypalLinkGenerator(),
                new FvcFastSpringLinkGenerator("DE", _webPaymentAnalytics, contextualCommerce),
                new FvdFastSpringContextualCommerceLinkGenerator("DE", _webPaymentAnalytics, new EnvironmentProvider()),
                PayPal()
            };

            foreach (var generator in generators)
            {
                Assert.Throws<InvalidOperationException>(() => generator.GenerateLinkFor(Payment(Products.None)));
                Assert.Throws<ArgumentOutOfRangeException>(() => generator.GenerateLinkFor(Payment(Products.FrfExitOffer)));
            }

            // No request reached the payment server, so PayPal rejects these products before it
            // asks for a link.
            Assert.Empty(_paymentServer.Requests);
        }

        [Fact]
        public void PayPalLinkComesFromThePaymentServer()
        {
            // The answer ends in a newline that the expected link lacks, so the generator must
            // trim the body before returning it.
            _paymentServer.Answer = request => new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent("https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&custom=server\n")
            };

            var link = PayPal().GenerateLinkFor(Payment(Products.MegaPackLifetimeGiftCard, 24.95m));

            Assert.Equal("https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&custom=server", link);
            // GetLeftPart(UriPartial.Path) drops the query, so this checks only scheme, host, port
            // and path.
            Assert.Equal("http://127.0.0.1:18932/paypal-link", _paymentServer.Requests[0].Uri.GetLeftPart(UriPartial.Path));
            var query = PaymentServerQuery();
            // For MegaPackLifetimeGiftCard the server gets the exit-offer product name, the 24.95
            // price and a discount of 10, the same figures OffersTests expects of the Mega Pack
            // exit offer.
            Assert.Equal("dravoto-mega-pack-lifetime-exit-offer", query["product"]);
            Assert.Equal("24.95", query["price"]);
            Assert.Equal("10", query["discount"]);
            Assert.Equal("USD", query["currency"]);
            Assert.Equal("de", query["culture"]);
            Assert.Equal(_session.ToString(), query["session"]);
            // A one-time product sends no subscription fields; compare the advanced subscription
            // cases below.
            Assert.False(query.ContainsKey("firstPeriodTimeUnit"));
            // A usable link raises no error event.
            Assert.Empty(_analytics.Events);
        }

        [Theory]
        [InlineData(Products.MegaPackLifetimeGiftCard19Promo, "19")]
        [InlineData(Products.GoldPackExitOffer, "10")]
        [InlineData(Products.MegaPackLifetimeEverywhere, "0")]
        public void PayPalDiscounts(Products product, string discount)
        {
            // Every case runs at the default 29.95, so the discount depends on the product alone:
            // the 19 promo sends 19, the Gold Pack exit offer 10 and the plain lifetime product 0.
            PayPal().GenerateLinkFor(Payment(product));
            Assert.Equal(discount, PaymentServerQuery()["discount"]);
        }

        [Theory]
        [InlineData(Products.DravotoGoldPack1MonthSubscription1WeekTrial, "0.95", "W", "4.95")]
        [InlineData(Products.DravotoWebPack1MonthSubscription10Promo, "9.95", "M", "14.95")]
        [InlineData(Products.MegaPackOneMonth1MonthSubscription10Promo, "9.95", "M", "14.95")]
        public void PromoAndTrialProductsAreAdvancedSubscriptions(Products product, string first, string unit, string after)
        {
            // Each case sends a first payment for one period, a week (W) for the trial and a month
            // (M) for the promos, then the later price; for example the Gold Pack trial pays 0.95
            // for the first week and then 4.95, whatever price the Payment carries.
            PayPal().GenerateLinkFor(Payment(product));

            var query = PaymentServerQuery();
            Assert.Equal(first, query["firstPaymentPrice"]);
            Assert.Equal("1", query["firstPeriodLength"]);
            Assert.Equal(unit, query["firstPeriodTimeUnit"]);
            Assert.Equal(after, query["afterPaymentPrice"]);
        }

        [Fact]
        public void PayPalFallsBackToTheDefaultLinkAndReportsTheError()
        {
            // Every request fails with 502 Bad Gateway, so both generators below must fall back.
            _paymentServer.Answer = request => new HttpResponseMessage(HttpStatusCode.BadGateway);

            // Without a default link the fallback is a fixed PayPal link whose amount, 0.95, does
            // not follow this payment's 29.95; a given default link comes back unchanged.
            var builtIn = PayPal().GenerateLinkFor(Payment(Products.MegaPackLifetimeEverywhere));
            var given = PayPal("https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=shop%40merchant.example").GenerateLinkFor(Payment(Products.GoldPackSale85));

            Assert.Equal("https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=paypal%40merchant.example&item_name=Dravoto+Video+Converter+Mega+Pack+Unlimited&amount=0.95&lc=US&no_shipping=1&currency_code=USD", builtIn);
            Assert.Equal("https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=shop%40merchant.example", given);
            // One error event per failed call, two in all, and the first carries the status code
            // in its Error text.
            Assert.Equal(2, _analytics.Events.Count);
            Assert.Contains("502", Assert.IsType<PaymentUrlRequestErrorEvent>(_analytics.Events[0]).Error);
        }

        [Fact]
        public void PayPalAnswerThatIsNoLinkFallsBack()
        {
            // A 200 answer whose body is not a link also counts as a failure: the built-in
            // fallback is returned and a single error event is recorded.
            _paymentServer.Answer = request => new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("maintenance") };

            var link = PayPal().GenerateLinkFor(Payment(Products.MegaPackLifetimeEverywhere));

            Assert.StartsWith("https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=paypal%40merchant.example", link);
            Assert.IsType<PaymentUrlRequestErrorEvent>(Assert.Single(_analytics.Events));
        }
    }
}
