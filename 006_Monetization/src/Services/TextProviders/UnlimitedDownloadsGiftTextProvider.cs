/*
 * Returns the unlimited downloads gift header, body and button texts, reading each resource entry
 * anew on every access.
 */
namespace Monetization.Services.TextProviders
{
    using Monetization.Resources;

    public class UnlimitedDownloadsGiftTextProvider : IGiftTextProvider
    {
        public string GiftHeaderText => Monetization.FVDUnlimitedDownloadsGiftHeaderText;
        public string GiftBodyText => Monetization.FVDUnlimitedDownloadsGiftBodyText;
        public string GiftButtonText => Monetization.FVDUnlimitedDownloadsGiftButtonText;
    }
}
