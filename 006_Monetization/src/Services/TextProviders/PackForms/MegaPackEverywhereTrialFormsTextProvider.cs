/*
 * Sets the trial-variant mega pack form texts at construction;
 * MegaPackEverywhereTextProvidersFactory returns this provider for forms.
 */
namespace Monetization.Services.TextProviders.PackForms
{
    using Monetization.Resources;

    public class MegaPackEverywhereTrialFormsTextProvider : PackFormsTextProviderBase
    {
        public MegaPackEverywhereTrialFormsTextProvider()
        {
            PurchaseHeader = Monetization.MegaPackBuyTitle;
            PurchaseBodyTopText = Monetization.FVCUpgradeToKingLevel;
            PurchaseBodyDescriptionText = Monetization.MegaPackLifetimePurchaseHeader;
            // Overrides the base defaults for the month, unlimited and week offer descriptions.
            // PurchaseBodyAdditionalDescriptionText is never set here and stays null.
            DescriptionTextForMonthSubscriptionOffer = Monetization.MegaPackOfferSubtitleSubscription;
            DescriptionTextForUnlimitedOffer = Monetization.MegaPackOfferSubtitleLifetime;
            DescriptionTextForWeekSubscriptionOffer = Monetization.MegaPackOfferSubtitleTrial;
            PayPalButtonText = Monetization.PayPalButtonText;
            PayWithCardButtonText = Monetization.BuyButtonText;
        }
    }
}
