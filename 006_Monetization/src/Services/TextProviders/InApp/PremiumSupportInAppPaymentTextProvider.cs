/*
 * Returns the premium-support in-app payment title from the Monetization resources.
 */
namespace Monetization.Services.TextProviders.InApp
{
    public class PremiumSupportInAppPaymentTextProvider : IInAppPaymentTextProvider
    {
        public string Title
        {
            get { return Monetization.Resources.Monetization.FVCMegaPackPremiumSupportHeader; }
        }
    }
}
