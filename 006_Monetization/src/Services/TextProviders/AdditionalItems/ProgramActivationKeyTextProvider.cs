/*
 * Supplies the activation-key item's shopping-cart title and description, reading each from the
 * Monetization resources every time it is accessed.
 */
using Monetization.Resources;

namespace Monetization.Services.TextProviders.AdditionalItems
{
    public class ProgramActivationKeyTextProvider : IAdditionalItemTextProvider
    {
        public string Title { get { return Resources.Monetization.ProgramActivationKeyStripeShoppingCartTitle; } }
        public string Description { get { return Resources.Monetization.ProgramActivationKeyStripeShoppingCartDescription; } }
    }
}
