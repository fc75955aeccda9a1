/*
 * Sets the infinite pack installed window texts from Monetization resources once, at construction,
 * and uses the common OK label for its button. The values are read-only afterwards.
 */
using Common;

namespace Monetization.Services.TextProviders.PackInstalled
{
    using Monetization.Resources;

    public class InfinitePackInstalledTextProvider : IPackInstalledTextProvider
    {
        public InfinitePackInstalledTextProvider()
        {
            PackInstalledWindowText = Monetization.FACInfinitePackInstalledWindowText;
            PackInstalledWindowTitle = Monetization.FACInfinitePackInstalledWindowTitle;
            PackInstalledButtonText = DravotoCommon.OK;
        }

        public string PackInstalledWindowTitle { get; }
        public string PackInstalledWindowText { get; }
        public string PackInstalledButtonText { get; }
    }
}
