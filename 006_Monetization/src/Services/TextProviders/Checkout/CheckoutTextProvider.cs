/*
 * Holds shared checkout text providers, created once at type initialization, so the toggle and
 * split-test checks in their constructors run only then; MonthSubscription and Lifetime are two
 * separate instances built the same way.
 */
namespace Monetization.Services.TextProviders.Checkout
{
    public static class CheckoutTextProvider
    {
        public static ICheckoutTextProvider OneWeekTrial { get; } = new OneWeekTrialTextProvider();
        public static ICheckoutTextProvider MonthSubscription { get; } = new AllFeaturesCheckoutTextProvider();
        public static ICheckoutTextProvider Lifetime { get; } = new AllFeaturesCheckoutTextProvider();
        public static ICheckoutTextProvider PremiumSupportLifetime { get; } = new PremiumSupportTextProvider();
    }
}
