using System;

namespace Monetization.Payments
{
    /// <summary>
    /// The store's product id for each product FVC sells through FastSpring: the mega pack offers,
    /// the exit offers and the discount offer.
    /// </summary>
    public static class OfferNameToCanonicalProductIdMapping
    {
        /// <summary>
        /// None throws InvalidOperationException and any other product without an id throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string GetCanonicalProductId(Products product)
        {
            switch (product)
            {
                case Products.MegaPackLifetimeEverywhere:
                    return "dravoto-mega-pack-lifetime";
                case Products.MegaPack7DaysTrialEverywhere:
                    return "dravoto-mega-pack-1-week-trial";
                case Products.MegaPack1MonthSubscriptionEverywhere:
                    return "dravoto-mega-pack-1-month-sb";
                case Products.MegaPackLifetimeGiftCard:
                    return "dravoto-mega-pack-lifetime-exit-offer";
                case Products.MegaPackLifetimeGiftCard19Promo:
                    return "dravoto-mega-pack-weekly-subscription-gift-card";
                case Products.MegaPackDisneyPromo50:
                    return "dravoto-mega-pack-lifetime-promo-50";
                case Products.PremiumSupportPackWithLifetimePremiumSupport:
                    return "dravoto-premium-support-lifetime";
                case Products.None:
                    throw new InvalidOperationException("Unknown product");
                default:
                    throw new ArgumentOutOfRangeException(nameof(product), product, "Product not found");
            }
        }
    }
}
