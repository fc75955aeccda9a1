/*
 * Provides the premium pack installed window title, message and OK button label. Each is read from
 * resources once when the provider is built and then exposed as a read-only property.
 */
using Common;

namespace Monetization.Services.TextProviders.PackInstalled
{
    using Monetization.Resources;

    public class PremiumPackInstalledTextProvider : IPackInstalledTextProvider
    {
        public PremiumPackInstalledTextProvider()
        {
            PackInstalledWindowText = Monetization.FVDPremiumPackWasInstalledSuccessfully;
            PackInstalledWindowTitle = Monetization.FVDPremiumPackInstalled;
            PackInstalledButtonText = DravotoCommon.OK;
        }

        public string PackInstalledWindowTitle { get; }
        public string PackInstalledWindowText { get; }
        public string PackInstalledButtonText { get; }
    }
}
