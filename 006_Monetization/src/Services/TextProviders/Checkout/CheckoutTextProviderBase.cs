/*
 * Base for checkout text providers: subclasses supply the title, description and footer, while the
 * error, success and loading popup texts come from resources and are read once per instance at
 * construction.
 */
using Monetization.Resources;

namespace Monetization.Services.TextProviders.Checkout
{
    public abstract class CheckoutTextProviderBase : ICheckoutTextProvider
    {
        public abstract string Title { get; }
        public abstract string Description { get; }
        public abstract string CheckoutFooter { get; }

        public string ErrorPopupText { get; } = Resources.Monetization.StripeCheckoutFailMessageBox;
        public string SuccessPopupText { get; } = Resources.Monetization.StripeCheckoutSuccessMessageBox;
        public string LoadingPopupText { get; } = Resources.Monetization.StripeCheckoutLoadingMessageBox;
    }
}
