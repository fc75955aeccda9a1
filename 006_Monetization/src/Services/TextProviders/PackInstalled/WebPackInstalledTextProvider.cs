/*
 * Supplies the web pack installed window title and message, and labels its button with the
 * MegaPackInstalledSuccessButton entry used by the mega pack provider. All values are fixed at
 * construction.
 */
using Common;

namespace Monetization.Services.TextProviders.PackInstalled
{
    using Monetization.Resources;

    public class WebPackInstalledTextProvider : IPackInstalledTextProvider
    {
        public WebPackInstalledTextProvider()
        {
            PackInstalledWindowText = Monetization.FVCWebPackWasInstalledSuccessfully;
            PackInstalledWindowTitle = Monetization.FVCWebPackInstalled;
            PackInstalledButtonText = DravotoCommon.MegaPackInstalledSuccessButton;
        }

        public string PackInstalledWindowTitle { get; }
        public string PackInstalledWindowText { get; }
        public string PackInstalledButtonText { get; }
    }
}
