namespace Monetization.Payments
{
    /// <summary>
    /// An offer that renews: the price is the first payment, and every renewal costs RenewalPrice, the
    /// recurring price when one is given and the first price otherwise.
    /// </summary>
    public class SubscriptionOffer : Offer
    {
        public SubscriptionOffer(decimal price, Products product, PackType pack, OfferType type, Currency currency,
            decimal crossedOutPrice = 0, decimal? recurringPrice = null)
            : base(price, product, pack, type, currency, crossedOutPrice)
        {
            RenewalPrice = recurringPrice ?? price;
        }

        public decimal RenewalPrice { get; }
    }
}
