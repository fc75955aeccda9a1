namespace Monetization.Model
{
    /// <summary>
    /// Whether an offer shows the PayPal and card buttons or one buy button.
    /// </summary>
    public enum PaymentButtonCountsVariants
    {
        OneButton,
        TwoButtons
    }
}
