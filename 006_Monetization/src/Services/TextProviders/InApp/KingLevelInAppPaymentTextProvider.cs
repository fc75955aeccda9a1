/*
 * Returns the king-level pack's in-app payment title from the Monetization resources.
 */
using Monetization.Resources;

namespace Monetization.Services.TextProviders.InApp
{
    public class KingLevelInAppPaymentTextProvider : IInAppPaymentTextProvider
    {
        public string Title { get { return Resources.Monetization.FVCInstallDravotoVideoConverterGoldPack; } }
    }
}
