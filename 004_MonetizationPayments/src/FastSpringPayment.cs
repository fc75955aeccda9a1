/*
 * Builds a FastSpring link from the store address, a path chosen by the factory method and the
 * product id. Price, currency, referrer and the optional coupon and session go in an encoded
 * query. The two factories differ only in the path, and the constructor is private. The session
 * Guid is nullable, so a link built before SetPaymentSessionGuid has no session parameter, unlike
 * the other payment classes, which send a default Guid.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;

namespace Monetization.Payments
{
    /// <summary>
    /// Builds a FastSpring checkout link: the one-step instant checkout, or the product page of the test
    /// store, from which the buyer goes on to the checkout. The payment session, once set, rides along.
    /// </summary>
    public class FastSpringPayment
    {
        /// <summary>
        /// This is the store root. Each path added to it ends in a slash, so the product id becomes
        /// the last segment.
        /// </summary>
        private const string StoreAddress = "https://sites.shop.example/dravoto/";
        private readonly string _path;
        private readonly string _productId;
        private readonly string _coupon;
        private readonly decimal _price;
        private readonly string _referrer;
        private readonly string _currencyCode;
        private Guid? _paymentSessionGuid;

        private FastSpringPayment(string path, string productId, string coupon, decimal price, string referrer, string currencyCode)
        {
            _path = path;
            _productId = productId;
            _coupon = coupon;
            _price = price;
            _referrer = referrer;
            _currencyCode = currencyCode;
        }

        public static FastSpringPayment CreateOneStepPayment(string productId, string coupon, decimal price, string referrer, string currencyCode)
        {
            return new FastSpringPayment("instant/", productId, coupon, price, referrer, currencyCode);
        }

        public static FastSpringPayment CreateTwoStepTestStorePayment(string productId, string coupon, decimal price, string referrer, string currencyCode)
        {
            return new FastSpringPayment("test/product/", productId, coupon, price, referrer, currencyCode);
        }

        public void SetPaymentSessionGuid(Guid paymentSessionGuid)
        {
            _paymentSessionGuid = paymentSessionGuid;
        }

        public string GenerateLink()
        {
            // The parameters go in this order: price, currency, referrer, then coupon and session
            // when present. The price always has two decimals and a dot, so 19.9 becomes "19.90".
            var parameters = new Dictionary<string, string>
            {
                {"price", _price.ToString("0.00", CultureInfo.InvariantCulture)},
                {"currency", _currencyCode},
                {"referrer", _referrer}
            };
            // A null coupon leaves the parameter out entirely.
            if (_coupon != null)
            {
                parameters.Add("coupon", _coupon);
            }

            if (_paymentSessionGuid.HasValue)
            {
                parameters.Add("session", _paymentSessionGuid.ToString());
            }

            // FormUrlEncodedContent percent-encodes names and values, and its text is read
            // synchronously with .Result. Product ids with unusual characters land in the path
            // unencoded.
            var uriBuilder = new UriBuilder(StoreAddress + _path + _productId)
            {
                Query = new FormUrlEncodedContent(parameters).ReadAsStringAsync().Result
            };
            // AbsoluteUri returns the escaped form of the whole link.
            return uriBuilder.Uri.AbsoluteUri;
        }
    }
}
