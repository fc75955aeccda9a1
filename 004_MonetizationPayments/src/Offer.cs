using System.Linq;

namespace Monetization.Payments
{
    /// <summary>
    /// A one-time offer. The crossed-out price is shown as PreviousPrice; the discount amount is what
    /// the buyer saves and is not taken off the price.
    /// </summary>
    public class Offer : IOffer
    {
        public Offer(decimal price, Products product, PackType pack, OfferType type, Currency currency,
            decimal crossedOutPrice = 0, decimal discountAmount = 0)
        {
            Price = price;
            Product = product;
            Pack = pack;
            Type = type;
            Currency = currency;
            PreviousPrice = crossedOutPrice;
            DiscountAmount = discountAmount;
        }

        public decimal TotalPrice => Price + AdditionalItems.Sum(item => item.Price);
        public decimal PreviousPrice { get; }
        public decimal Price { get; }
        public decimal DiscountAmount { get; }
        public Products Product { get; }
        public PackType Pack { get; }
        public OfferType Type { get; }
        public Currency Currency { get; }
        public string Coupon => null;
        public IAdditionalOfferItem[] AdditionalItems { get; } = new IAdditionalOfferItem[0];
    }
}
