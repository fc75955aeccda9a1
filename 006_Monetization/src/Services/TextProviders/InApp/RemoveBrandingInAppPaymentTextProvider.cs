/*
 * Returns the remove-branding pack's in-app payment title from the Monetization resources.
 */
using Monetization.Resources;

namespace Monetization.Services.TextProviders.InApp
{
    public class RemoveBrandingInAppPaymentTextProvider : IInAppPaymentTextProvider
    {
        public string Title { get { return Resources.Monetization.FVCInstallDravotoVideoConverterRemoveBrandingPack; } }
    }
}
