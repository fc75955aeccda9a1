/*
 * Returns the super-sale pack's in-app payment title from the Monetization resources.
 */
using Monetization.Resources;

namespace Monetization.Services.TextProviders.InApp
{
    public class SuperSalePackInAppPaymentTextProvider : IInAppPaymentTextProvider
    {
        public string Title { get { return Resources.Monetization.FVCInstallDravotoVideoConverterSuperSalePack; } }
    }
}
