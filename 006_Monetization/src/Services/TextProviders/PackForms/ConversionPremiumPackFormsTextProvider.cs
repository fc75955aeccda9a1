/*
 * Sets the conversion premium pack form texts from Monetization resources, while the per-offer
 * description texts keep the defaults from PackFormsTextProviderBase. The card button uses
 * PayWithCardButtonText rather than BuyButtonText.
 */
namespace Monetization.Services.TextProviders.PackForms
{
    using Monetization.Resources;

    public class ConversionPremiumPackFormsTextProvider : PackFormsTextProviderBase
    {
        public ConversionPremiumPackFormsTextProvider()
        {
            PurchaseHeader = Monetization.FVDInstallDravotoVideoDownloaderPremiumPack;
            PurchaseBodyTopText = Monetization.FVDConvertToMp3AndAvi;
            PurchaseBodyDescriptionText = Monetization.ChooseSubscriptionPlanTextFirstRow;
            PurchaseBodyAdditionalDescriptionText = Monetization.ChooseSubscriptionPlanTextSecondRow;
            PayPalButtonText = Monetization.PayPalButtonText;
            PayWithCardButtonText = Monetization.PayWithCardButtonText;
        }
    }
}
