/*
 * Holds two form text providers, each setting its texts once in the constructor from Monetization
 * resources. The new-design mega pack provider copies its two shared description rows into every
 * per-offer description property. The premium pack provider keeps the base class per-offer
 * defaults.
 */
namespace Monetization.Services.TextProviders.PackForms
{
    using Monetization.Resources;

    public class MegaPackNewDesignFormsTextProvider : PackFormsTextProviderBase
    {
        public MegaPackNewDesignFormsTextProvider()
        {
            PurchaseHeader = Monetization.FVCMegaPackPurchaseHeader;
            PurchaseBodyTopText = Monetization.FVCMegaPackNewDesignPurchaseBodyTop;
            PurchaseBodyDescriptionText = Monetization.ChooseSubscriptionPlanTextFirstRow;
            PurchaseBodyAdditionalDescriptionText = Monetization.ChooseSubscriptionPlanTextSecondRow;
            PayPalButtonText = Monetization.PayPalButtonText;
            PayWithCardButtonText = Monetization.BuyButtonText;

            // These copies must come after the assignments above, because they read the values
            // just set; reordering them would copy nulls. Later changes to the source properties
            // are not carried over.
            DescriptionTextForUnlimitedOffer = PurchaseBodyDescriptionText;
            DescriptionTextForMonthSubscriptionOffer = PurchaseBodyDescriptionText;
            DescriptionTextForWeekSubscriptionOffer = PurchaseBodyDescriptionText;
            AdditionalDescriptionTextForUnlimitedOffer = PurchaseBodyAdditionalDescriptionText;
            AdditionalDescriptionTextForSubscriptionOffer = PurchaseBodyAdditionalDescriptionText;
        }
    }

    /// <summary>
    /// Premium pack form texts, with the buy label on the card button.
    /// </summary>
    public class PremiumPackFormsTextProvider : PackFormsTextProviderBase
    {
        public PremiumPackFormsTextProvider()
        {
            PurchaseHeader = Monetization.FVDInstallDravotoVideoDownloaderPremiumPackFull;
            PurchaseBodyTopText = Monetization.FVDUpgradeToKingLevel;
            PurchaseBodyDescriptionText = Monetization.ChooseSubscriptionPlanTextFirstRow;
            PurchaseBodyAdditionalDescriptionText = Monetization.ChooseSubscriptionPlanTextSecondRow;
            PayPalButtonText = Monetization.PayPalButtonText;
            PayWithCardButtonText = Monetization.BuyButtonText;
        }
    }
}
