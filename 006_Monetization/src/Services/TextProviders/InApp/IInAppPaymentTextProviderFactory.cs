/*
 * Gives the in-app payment title either for a pack type or for a single offer.
 */
using Monetization.Payments;

namespace Monetization.Services.TextProviders.InApp
{
    public interface IInAppPaymentTextProviderFactory
    {
        IInAppPaymentTextProvider GetTextProvider(PackType packType);
        IInAppPaymentTextProvider GetTextProvider(IOffer offer);
    }
}
