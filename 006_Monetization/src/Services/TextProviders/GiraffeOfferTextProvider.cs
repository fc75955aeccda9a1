/*
 * Builds the discount offer texts once, in the constructor, by formatting resource templates with
 * the given title, discount value, price and currency.
 */
using System.Globalization;

namespace Monetization.Services.TextProviders
{
    using Monetization.Resources;

    public class GiraffeOfferTextProvider : IDiscountOfferTextProvider
    {
        public string PackName { get; }
        public string PackOffer { get; }
        public string OfferText { get; }
        public string TimerText { get; }

        public GiraffeOfferTextProvider(string title, int discount, decimal discountPrice, string currency)
        {
            PackName = title;
            PackOffer = string.Format(Monetization.DiscountForThisPack, discount);
            OfferText = string.Format
            (
                Monetization.OnlyToday,
                discountPrice.ToString(CultureInfo.InvariantCulture),
                currency
            );
            TimerText = Monetization.ThisOfferWillExpire;
        }
    }
}
