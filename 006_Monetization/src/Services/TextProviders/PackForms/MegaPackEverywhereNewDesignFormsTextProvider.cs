/*
 * Sets the mega pack everywhere new-design form texts at construction and keeps the base class
 * defaults for the per-offer descriptions.
 */
namespace Monetization.Services.TextProviders.PackForms
{
    using Monetization.Resources;

    public class MegaPackEverywhereNewDesignFormsTextProvider : PackFormsTextProviderBase
    {
        public MegaPackEverywhereNewDesignFormsTextProvider()
        {
            PurchaseHeader = Monetization.FVCMegaPackPurchaseHeader;
            PurchaseBodyTopText = Monetization.FVCUpgradeToKingLevel;
            // The integer 80 is formatted with the current culture into the template's {0} slot; a
            // template with a higher index would throw FormatException.
            PurchaseBodyDescriptionText = string.Format(Monetization.FsAdvancedSubscriptionChoosePlanTextFirstRow, 80);
            PurchaseBodyAdditionalDescriptionText = Monetization.ChooseSubscriptionPlanTextSecondRow;
            PayPalButtonText = Monetization.PayPalButtonText;
            PayWithCardButtonText = Monetization.BuyButtonText;
        }
    }
}
