/*
 * Provides the remove-branding pack installed window title and message from Monetization
 * resources, plus the common OK label for the button. All three are captured in the constructor
 * and cannot change afterwards.
 */
using Common;

namespace Monetization.Services.TextProviders.PackInstalled
{
    using Monetization.Resources;

    public class RemoveBrandingPackInstalledTextProvider: IPackInstalledTextProvider
    {
        public RemoveBrandingPackInstalledTextProvider()
        {
            PackInstalledWindowTitle = Monetization.FVCRemoveBrandingPackInstalled;
            PackInstalledWindowText = Monetization.FVCRemoveBrandingPackWasInstalledSuccessfully;
            PackInstalledButtonText = DravotoCommon.OK;
        }

        public string PackInstalledWindowTitle { get; }
        public string PackInstalledWindowText { get; }
        public string PackInstalledButtonText { get; }
    }
}
