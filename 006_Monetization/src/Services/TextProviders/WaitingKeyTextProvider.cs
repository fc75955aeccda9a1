/*
 * Returns the two waiting-key messages, reading each resource entry on every access.
 */
namespace Monetization.Services.TextProviders
{
    using Monetization.Resources;

    public class WaitingKeyTextProvider : IWaitingKeyTextProvider
    {
        public string TryingToActivateText => Monetization.WaitingKeyTryingToActivateText;
        public string KeyHasBeenSentText => Monetization.WaitingKeyKeyHasBeenSentText;
    }
}
