/*
 * Gives the checkout texts that belong to a given offer.
 */
using Monetization.Payments;

namespace Monetization.Services.TextProviders.Checkout
{
    public interface ICheckoutTextProviderFactory
    {
        ICheckoutTextProvider GetTextProvider(IOffer offer);
    }
}
