/*
 * Decides whether an offer type is a subscription by listing the subscription types. Any type not
 * listed counts as one-time.
 */
namespace Monetization.Payments
{
    public static class OfferTypeExtensions
    {
        /// <summary>
        /// True for the offers that renew until they are cancelled, trials included.
        /// </summary>
        public static bool IsSubscription(this OfferType offerType)
        {
            switch (offerType)
            {
                case OfferType.SubscriptionWeek:
                case OfferType.SubscriptionMonth:
                case OfferType.SubscriptionSixMonths:
                case OfferType.Trial:
                case OfferType.HalfYear:
                case OfferType.Month:
                case OfferType.OneTimeSubscriptionOfferRegularPrice1Month:
                case OfferType.OneTimeSubscriptionOfferRegularPrice6Months:
                case OfferType.OneTimeSubscriptionOfferRegularPrice7Days:
                case OfferType.OneYearSubscription:
                case OfferType.Week:
                case OfferType.Year:
                    return true;
                // Because the default is false, a new renewing offer type must be added to the
                // cases above, or it is treated as one-time.
                default:
                    return false;
            }
        }
    }
}
