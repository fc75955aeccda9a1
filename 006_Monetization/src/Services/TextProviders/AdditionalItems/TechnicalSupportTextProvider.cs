/*
 * Supplies the technical-support item's shopping-cart title and description, reading each from the
 * Monetization resources every time it is accessed.
 */
using Monetization.Resources;

namespace Monetization.Services.TextProviders.AdditionalItems
{
    public class TechnicalSupportTextProvider : IAdditionalItemTextProvider
    {
        public string Title { get { return Resources.Monetization.TechnicalSupportStripeShoppingCartTitle; } }
        public string Description { get { return Resources.Monetization.TechnicalSupportStripeShoppingCartDescription; } }
    }
}
