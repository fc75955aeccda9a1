/*
 * Sets the remove-branding pack form texts from Monetization resources at construction, using the
 * full premium pack header and the buy label for the card button. The per-offer description texts
 * stay at the base class defaults.
 */
namespace Monetization.Services.TextProviders.PackForms
{
    using Monetization.Resources;

    public class FvdRemoveBrandingPackFormsTextProvider : PackFormsTextProviderBase
    {
        public FvdRemoveBrandingPackFormsTextProvider()
        {
            PurchaseHeader = Monetization.FVDInstallDravotoVideoDownloaderPremiumPackFull;
            PurchaseBodyTopText = Monetization.FVDRemoveBranding;
            PurchaseBodyDescriptionText = Monetization.ChooseSubscriptionPlanTextFirstRow;
            PurchaseBodyAdditionalDescriptionText = Monetization.ChooseSubscriptionPlanTextSecondRow;
            PayPalButtonText = Monetization.PayPalButtonText;
            PayWithCardButtonText = Monetization.BuyButtonText;
        }
    }
}
