/*
 * Supplies the gold pack installed window title and message from Monetization resources, plus the
 * common OK label for the button. All three are fixed at construction.
 */
using Common;

namespace Monetization.Services.TextProviders.PackInstalled
{
    using Monetization.Resources;

    public class GoldPackInstalledTextProvider : IPackInstalledTextProvider
    {
        public GoldPackInstalledTextProvider()
        {
            PackInstalledWindowTitle = Monetization.FVCGoldPackInstalled;
            PackInstalledWindowText = Monetization.FVCGoldPackWasInstalledSuccessfully;
            PackInstalledButtonText = DravotoCommon.OK;
        }

        public string PackInstalledWindowTitle { get; }
        public string PackInstalledWindowText { get; }
        public string PackInstalledButtonText { get; }
    }
}
