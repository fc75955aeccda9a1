using Monetization.Payments;

namespace Monetization.ResultHandlers
{
    /// <summary>
    /// Handles what the buyer does with an offer.
    /// </summary>
    public interface IOfferResultHandler
    {
        void HandleAlreadyHaveKey();
        void HandlePayWithPayPal(IOffer offer);
        void HandlePayWithCard(IOffer offer);
        void HandleClose();
    }
}
