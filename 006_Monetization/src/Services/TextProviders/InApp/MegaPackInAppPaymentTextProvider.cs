/*
 * Supplies the mega-pack in-app payment title. The parameterless constructor uses the generic
 * header. The offer constructor picks a header once from the offer's product: trial, monthly, exit
 * offer, discount or lifetime, with the generic header as fallback. Title is get-only, so it stays
 * fixed after construction.
 */
using Monetization.Resources;
using Monetization.Payments;

namespace Monetization.Services.TextProviders.InApp
{
    public class MegaPackInAppPaymentTextProvider : IInAppPaymentTextProvider
    {
        public MegaPackInAppPaymentTextProvider()
        {
            Title = Resources.Monetization.FVCMegaPackPurchaseHeader;
        }

        /// <summary>
        /// Title is fixed here; later changes to the offer do not change it.
        /// </summary>
        public MegaPackInAppPaymentTextProvider(IOffer offer)
        {
            Title = GetTitleByProduct(offer);
        }

        private static string GetTitleByProduct(IOffer offer)
        {
            // Grouping depends only on the product. For example, Products.MegaPackExitOfferTp2
            // gives the exit-offer header.
            switch (offer.Product)
            {
                case Products.MegaPackOneWeekTp3:
                case Products.OneWeekTrialTp1:
                case Products.OneWeekTrialTp2:
                case Products.OneWeekTrialTp3:
                case Products.OneWeekBtTp3:
                    return Resources.Monetization.MegaPackOneweekTrialPurchaseHeader;
                case Products.MegaPackMonthlyTp1:
                case Products.MegaPackMonthlyTp2:
                case Products.SubscriptionMonthlyTp2:
                case Products.SubscriptionMonthlyTp3:
                    return Resources.Monetization.MegaPackMonthlySubscriptionPurchaseHeader;
                case Products.MegaPackExitOfferTp1:
                case Products.MegaPackExitOfferTp2:
                case Products.MegaPackExitOfferTp3:
                case Products.ExitOfferTp4:
                    return Resources.Monetization.MegaPackExitOfferPurchaseHeader;
                case Products.MegaPackDiscountTp1:
                case Products.DiscountTp3:
                case Products.MegaPackDiscountTp2:
                case Products.MegaPackDiscountTp3:
                    return Resources.Monetization.MegaPackDiscountPurchaseHeader;
                case Products.MegaPackLifetimeTp1:
                case Products.MegaPackLifetimeTp2:
                case Products.MegaPackLifetimeTp3:
                    return Resources.Monetization.MegaPackLifetimePurchaseHeader;
                // Products outside these groups, for example Products.MegaPack, get the same
                // generic header as the parameterless constructor.
                default:
                    return Resources.Monetization.FVCMegaPackPurchaseHeader;
            }
        }

        public string Title { get; }
    }
}
