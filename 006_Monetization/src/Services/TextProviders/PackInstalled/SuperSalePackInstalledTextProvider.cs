/*
 * Supplies the super sale pack activation title and text from the MsgSuperSalePackActivated
 * resource entries, plus the common OK button label. All are set once, at construction.
 */
using Common;

namespace Monetization.Services.TextProviders.PackInstalled
{
    using Monetization.Resources;

    public class SuperSalePackInstalledTextProvider : IPackInstalledTextProvider
    {
        public SuperSalePackInstalledTextProvider()
        {
            PackInstalledWindowText = Monetization.MsgSuperSalePackActivatedText;
            PackInstalledWindowTitle = Monetization.MsgSuperSalePackActivatedTitle;
            PackInstalledButtonText = DravotoCommon.OK;
        }

        public string PackInstalledWindowTitle { get; }
        public string PackInstalledWindowText { get; }
        public string PackInstalledButtonText { get; }
    }
}
