/*
 * Makes one blocking GET to the payment server for each GenerateLink call, with every pricing
 * input in the query, and takes the trimmed response body as the link. Any failure on that path is
 * caught in one place, reported and replaced by the fallback. That includes a bad address, a
 * failed request, a non-success status or a body that is not an absolute URI. Set the session with
 * SetPaymentSessionGuid before GenerateLink, because both the request and the fallback read it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Net.Http;
using Analytics;
using Analytics.Events.FVC;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;

namespace Monetization.Payments
{
    /// <summary>
    /// Asks the payment server for the PayPal link of a product, priced in a currency and culture, with
    /// the advanced subscription model and the discount when there are. The server's address follows the
    /// environment; the appSettings key PaymentServerAddressSettingKey replaces it. When the server gives
    /// no link, PaymentUrlRequestErrorEvent goes to the analytics and the default provider's link is
    /// returned instead.
    /// </summary>
    public class ServerSuppliedPayPalPayment
    {
        /// <summary>
        /// The value under this key must be an absolute address. It is parsed with new Uri and
        /// combined with "paypal-link", so a malformed value always ends in the fallback link.
        /// </summary>
        public const string PaymentServerAddressSettingKey = "Monetization.PaymentServerAddress";
        private const string ProductionServerAddress = "https://payments.appvendor.example/";
        /// <summary>
        /// Every environment other than Production uses this staging address.
        /// </summary>
        private const string StagingServerAddress = "https://staging-payments.appvendor.example/";

        private readonly string _productId;
        private readonly decimal _price;
        private readonly string _culture;
        private readonly string _coupon;
        private readonly IEnvironmentProvider _environmentProvider;
        private readonly IAnalytics _analytics;
        private readonly HttpClient _httpClient;
        private readonly string _currencyCode;
        private readonly IUriProvider _defaultUriProvider;
        private readonly PayPalAdvancedSubscriptionModel _advancedSubscription;
        /// <summary>
        /// The discount is a double, unlike the decimal price. It is sent with invariant culture
        /// and no fixed decimals, so 0.5 goes as "0.5".
        /// </summary>
        private readonly double _discount;
        private Guid _paymentSessionGuid;

        public ServerSuppliedPayPalPayment(string productId, decimal price, string culture, string coupon,
            IEnvironmentProvider environmentProvider, IAnalytics analytics, HttpClient httpClient, string currencyCode,
            IUriProvider defaultUriProvider, PayPalAdvancedSubscriptionModel advancedSubscription, double discount)
        {
            _productId = productId;
            _price = price;
            _culture = culture;
            _coupon = coupon;
            _environmentProvider = environmentProvider;
            _analytics = analytics;
            _httpClient = httpClient;
            _currencyCode = currencyCode;
            _defaultUriProvider = defaultUriProvider;
            _advancedSubscription = advancedSubscription;
            _discount = discount;
        }

        public void SetPaymentSessionGuid(Guid paymentSessionGuid)
        {
            _paymentSessionGuid = paymentSessionGuid;
        }

        public string GenerateLink()
        {
            try
            {
                // .Result blocks the calling thread until the response arrives or the HttpClient's
                // timeout ends the wait. Errors come out wrapped in an AggregateException.
                var response = _httpClient.GetAsync(BuildRequestUri()).Result;
                // A non-success status throws here, so it takes the same fallback path as a
                // network failure.
                response.EnsureSuccessStatusCode();
                // Trim drops surrounding whitespace such as a trailing newline. UriKind.Absolute
                // makes a relative body throw, so that body goes to the fallback instead of being
                // returned.
                return new Uri(response.Content.ReadAsStringAsync().Result.Trim(), UriKind.Absolute).AbsoluteUri;
            }
            catch (Exception e)
            {
                // GetBaseException unwraps the AggregateException from .Result down to the
                // innermost error, so the event carries that error's own message, such as the
                // status failure text.
                _analytics.HandleEvent(new PaymentUrlRequestErrorEvent(e.GetBaseException().Message));
                // The fallback gets the undiscounted price with two decimals and the session as
                // referrer. It sends no country or currency.
                return _defaultUriProvider.ProvideUri(new PaymentQueryParametersModel
                {
                    ProductName = _productId,
                    Price = _price.ToString("0.00", CultureInfo.InvariantCulture),
                    Referrer = _paymentSessionGuid.ToString()
                }).AbsoluteUri;
            }
        }

        private Uri BuildRequestUri()
        {
            // A missing key yields null, so the ?? falls through to the address for the current
            // environment.
            var serverAddress = ConfigurationManager.AppSettings[PaymentServerAddressSettingKey]
                ?? (_environmentProvider.GetEnvironment() == EnvironmentType.Production ? ProductionServerAddress : StagingServerAddress);
            // The price goes with two decimals and a dot, so 9.5 becomes "9.50". The session is
            // always sent, while the coupon and subscription fields are added only when present.
            var parameters = new Dictionary<string, string>
            {
                {"product", _productId},
                {"price", _price.ToString("0.00", CultureInfo.InvariantCulture)},
                {"currency", _currencyCode},
                {"culture", _culture},
                {"discount", _discount.ToString(CultureInfo.InvariantCulture)},
                {"session", _paymentSessionGuid.ToString()}
            };
            if (_coupon != null)
            {
                parameters.Add("coupon", _coupon);
            }

            // The four first-period fields go as a set: all of them when a model is given, none
            // otherwise. For example, 1.00 for 7 "D" and then 9.99 adds four parameters.
            if (_advancedSubscription != null)
            {
                parameters.Add("firstPaymentPrice", _advancedSubscription.FirstPaymentPrice.ToString("0.00", CultureInfo.InvariantCulture));
                parameters.Add("firstPeriodLength", _advancedSubscription.FirstPeriodLength.ToString(CultureInfo.InvariantCulture));
                parameters.Add("firstPeriodTimeUnit", _advancedSubscription.FirstPeriodTimeUnit);
                parameters.Add("afterPaymentPrice", _advancedSubscription.AfterPaymentPrice.ToString("0.00", CultureInfo.InvariantCulture));
            }

            return new UriBuilder(new Uri(new Uri(serverAddress), "paypal-link"))
            {
                Query = new FormUrlEncodedContent(parameters).ReadAsStringAsync().Result
            }.Uri;
        }
    }
}
