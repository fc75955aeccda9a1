/*
 * Sets the mega pack installed window title and text at construction. Unlike most installed
 * providers, its button uses the MegaPackInstalledSuccessButton entry instead of OK, as the web
 * pack provider does.
 */
using Common;

namespace Monetization.Services.TextProviders.PackInstalled
{
    using Monetization.Resources;

    public class MegaPackInstalledTextProvider : IPackInstalledTextProvider
    {
        public MegaPackInstalledTextProvider()
        {
            PackInstalledWindowText = Monetization.FVCMegaPackInstalledWindowText;
            PackInstalledWindowTitle = Monetization.FVCMegaPackInstalledWindowTitle;
            PackInstalledButtonText = DravotoCommon.MegaPackInstalledSuccessButton;
        }

        public string PackInstalledWindowTitle { get; }
        public string PackInstalledWindowText { get; }
        public string PackInstalledButtonText { get; }
    }
}
