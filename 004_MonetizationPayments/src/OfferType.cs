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
    }
}
