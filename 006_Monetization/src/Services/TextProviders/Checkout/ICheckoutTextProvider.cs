namespace Monetization.Services.TextProviders.Checkout
{
    public interface ICheckoutTextProvider
    {
        string Title { get; }
        string Description { get; }

        /// <summary>
        /// May hold the %price% and %date% placeholders of a subscription's renewal.
        /// </summary>
        string CheckoutFooter { get; }

        string ErrorPopupText { get; }
        string SuccessPopupText { get; }
        string LoadingPopupText { get; }
    }
}
