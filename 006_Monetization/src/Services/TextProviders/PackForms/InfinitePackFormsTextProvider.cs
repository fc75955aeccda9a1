/*
 * Sets the infinite pack form texts at construction. The header and top text come from its own
 * resource entries and the descriptions from the shared choose-plan rows, while the per-offer
 * texts remain the base class defaults.
 */
namespace Monetization.Services.TextProviders.PackForms
{
    using Monetization.Resources;

    public class InfinitePackFormsTextProvider : PackFormsTextProviderBase
    {
        public InfinitePackFormsTextProvider()
        {
            PurchaseHeader = Monetization.FACInfinitePackPurchaseHeader;
            PurchaseBodyTopText = Monetization.FACInfinitePackPurchaseBodyTop;
            PurchaseBodyDescriptionText = Monetization.ChooseSubscriptionPlanTextFirstRow;
            PurchaseBodyAdditionalDescriptionText = Monetization.ChooseSubscriptionPlanTextSecondRow;
            PayPalButtonText = Monetization.PayPalButtonText;
            PayWithCardButtonText = Monetization.PayWithCardButtonText;
        }
    }
}
