/*
 * Captions of the PayPal and card payment buttons.
 */
namespace Monetization.Services.TextProviders.PackForms
{
    public interface IPaymentsButtonTextProvider
    {
        string PayPalButtonText { get; }
        string PayWithCardButtonText { get; }
    }
}
