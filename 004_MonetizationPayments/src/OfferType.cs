/*
 * Offer kinds, numbered by position from OneYear at zero, so inserting a member shifts every later
 * value; for example, SubscriptionWeek is now 2.
 */
namespace Monetization.Payments
{
    public enum OfferType
    {
        OneYear,
        Unlimited,

        // Subscriptions
        SubscriptionWeek,
        SubscriptionMonth,
        SubscriptionSixMonths,
        Trial,

        HalfYear,
        Month,
        Nonsubscription,
        OneTimeOfferRegularPriceUnlimited,
        OneTimeSubscriptionOfferRegularPrice1Month,
        OneTimeSubscriptionOfferRegularPrice6Months,
        OneTimeSubscriptionOfferRegularPrice7Days,
        OneYearSubscription,
        Week,
        Year,
    }
}
