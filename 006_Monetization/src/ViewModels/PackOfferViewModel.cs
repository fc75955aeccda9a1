/*
 * Computes everything about one offer once, in the constructor, so its properties never change
 * afterwards. That covers a description chosen by offer type, an additional description chosen by
 * whether the type is a subscription, the price label, an optional crossed-out price and a picture
 * from the design provider. DiscountOfferViewModel uses PriceLabel as well, so its prices share
 * this format.
 */
using System.Globalization;
using Monetization.Payments;
using Monetization.Services.DesignProviders;
using Monetization.Services.TextProviders.PackForms;

namespace Monetization.ViewModels
{
    /// <summary>
    /// One offer among a pack's offers: its texts, its price, the crossed-out price when there is one,
    /// and its picture.
    /// </summary>
    public class PackOfferViewModel
    {
        public PackOfferViewModel(IOffer offer, IPackFormsTextProvider textProvider, IOfferDesignProvider designProvider)
        {
            Offer = offer;
            Description = GetDescription(offer.Type, textProvider);
            // Chosen separately from the description above. Subscription types get the
            // subscription text, and every other type the unlimited one.
            AdditionalDescription = offer.Type.IsSubscription()
                ? textProvider.AdditionalDescriptionTextForSubscriptionOffer
                : textProvider.AdditionalDescriptionTextForUnlimitedOffer;
            PriceTitle = PriceLabel(offer, offer.Price);
            // A previous price of 0 or less leaves StrikeoutPrice null, which makes
            // PriceVisibility false. For example, a price of 19.95 with a previous price of 39.90
            // shows 39.90 crossed out beside 19.95, each with the currency sign.
            StrikeoutPrice = offer.PreviousPrice > 0 ? PriceLabel(offer, offer.PreviousPrice) : null;
            // The picture is chosen by the design provider from the whole offer.
            PriceImage = designProvider.GetPriceImage(offer);
        }

        public IOffer Offer { get; }
        public string Description { get; }
        public string AdditionalDescription { get; }
        public string PriceTitle { get; }
        public string StrikeoutPrice { get; }

        /// <summary>
        /// Whether the crossed-out price is shown.
        /// </summary>
        public bool PriceVisibility => StrikeoutPrice != null;

        public string PriceImage { get; }

        /// <summary>
        /// The sign and the price with two decimals, for example "$29.95".
        /// </summary>
        public static string PriceLabel(IOffer offer, decimal price)
        {
            // The invariant culture keeps a dot as the decimal separator in every locale. The
            // "0.00" format rounds to two decimals, so 29.949 becomes 29.95 and 30 becomes 30.00.
            return $"{offer.Currency.ToCurrencySign()}{price.ToString("0.00", CultureInfo.InvariantCulture)}";
        }

        private static string GetDescription(OfferType offerType, IPackFormsTextProvider textProvider)
        {
            // Week-long types, the trial among them, get the week text, and month-long types get
            // the month text. Any other enum value falls through to the unlimited text.
            switch (offerType)
            {
                case OfferType.OneTimeSubscriptionOfferRegularPrice7Days:
                case OfferType.SubscriptionWeek:
                case OfferType.Week:
                case OfferType.Trial:
                    return textProvider.DescriptionTextForWeekSubscriptionOffer;
                case OfferType.OneTimeSubscriptionOfferRegularPrice1Month:
                case OfferType.SubscriptionMonth:
                case OfferType.Month:
                    return textProvider.DescriptionTextForMonthSubscriptionOffer;
                default:
                    return textProvider.DescriptionTextForUnlimitedOffer;
            }
        }
    }
}
