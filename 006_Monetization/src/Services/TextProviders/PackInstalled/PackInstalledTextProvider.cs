/*
 * Builds generic installed-window texts for any pack name. Every %PackName% in the title and
 * message templates is replaced once, at construction, e.g. packName "Gold" turns "%PackName%
 * installed" into "Gold installed". A null packName removes the token.
 */
using Common;

namespace Monetization.Services.TextProviders.PackInstalled
{
    using Monetization.Resources;

    public class PackInstalledTextProvider : IPackInstalledTextProvider
    {
        public PackInstalledTextProvider(string packName)
        {
            PackInstalledWindowTitle = Monetization.PackInstalledWindowTitle.Replace("%PackName%", packName);
            PackInstalledWindowText = Monetization.PackInstalledWindowText.Replace("%PackName%", packName);
            PackInstalledButtonText = DravotoCommon.OK;
        }

        public string PackInstalledWindowTitle { get; }
        public string PackInstalledWindowText { get; }
        public string PackInstalledButtonText { get; }
    }
}
