/*
 * Picks which shared checkout text provider an offer uses, based only on its product. It returns
 * instances from CheckoutTextProvider rather than creating new ones, so every caller with the same
 * group of products shares one object.
 */
using Monetization.Payments;

namespace Monetization.Services.TextProviders.Checkout
{
    public class CheckoutTextProviderFactory : ICheckoutTextProviderFactory
    {
        public ICheckoutTextProvider GetTextProvider(IOffer offer)
        {
            // Only offer.Product decides the result; other details of the offer, such as its pack,
            // are ignored.
            switch (offer.Product)
            {
                case Products.SuperSale:
                case Products.LifetimeTp1:
                case Products.LifetimeTp2:
                case Products.LifetimeTp3:
                case Products.LifetimeBt:
                case Products.LifetimeBtTp1:
                case Products.LifetimeBtTp2:
                case Products.LifetimeBtTp3:
                case Products.Lifetime30:
                case Products.SaleBt90Tp1:
                case Products.SaleBt90Tp2:
                case Products.SaleBt90Tp3:
                case Products.SaleBt95Tp1:
                case Products.SaleBt95Tp2:
                case Products.SaleBt95Tp3:
                case Products.Sale:
                case Products.RemoveBranding:
                case Products.SaleRb85Tp1:
                case Products.SaleRb85Tp2:
                case Products.SaleRb85Tp3:
                case Products.LifetimeRbTp1:
                case Products.LifetimeRbTp2:
                case Products.LifetimeRbTp3:
                case Products.Web:
                case Products.SaleWeb85Tp1:
                case Products.SaleWeb85Tp2:
                case Products.SaleWeb85Tp3:
                case Products.LifetimeWebTp1:
                case Products.LifetimeWebTp2:
                case Products.LifetimeWebTp3:
                case Products.MegaPack:
                case Products.ExitOfferTp4:
                    // Lifetime and sale-style products all share the full-feature Lifetime
                    // provider.
                    return CheckoutTextProvider.Lifetime;
                case Products.OneWeekTrialTp1:
                case Products.OneWeekTrialTp2:
                case Products.OneWeekTrialTp3:
                case Products.OneWeekBtTp2:
                case Products.OneWeekBtTp3:
                case Products.MegaPackOneWeekTp3:
                    // One-week trial products get the trial text, which has its own footer with
                    // charge and cancel lines.
                    return CheckoutTextProvider.OneWeekTrial;
                case Products.MegaPackMonthlyTp1:
                case Products.MegaPackMonthlyTp2:
                    return CheckoutTextProvider.MonthSubscription;
                case Products.SubscriptionMonthlyTp2:
                case Products.SubscriptionMonthlyTp3:
                    // Monthly subscription products also map to MonthSubscription, the same
                    // provider as the mega-pack monthly products above.
                    return CheckoutTextProvider.MonthSubscription;
                case Products.PremiumSupport:
                    return CheckoutTextProvider.PremiumSupportLifetime;
                // The default returns the same Lifetime provider, so any product not named above,
                // such as MegaPackLifetimeTp1, gets the full-feature text as well.
                default:
                    return CheckoutTextProvider.Lifetime;
            }
        }
    }
}
