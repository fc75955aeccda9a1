/*
 * Creates the trial-variant form and feature text providers and returns a fresh instance on each
 * call.
 */
using Monetization.Wizards;

namespace Monetization.Services.TextProviders
{
    public class MegaPackEverywhereTextProvidersFactory : IPackTextProvidersFactory
    {
        private readonly MegaPackPurchaseFormSource? _purchaseFormSource;

        /// <summary>
        /// Records which purchase form source this factory serves. The field is nullable so that
        /// the parameterless constructor can leave it unset.
        /// </summary>
        public MegaPackEverywhereTextProvidersFactory(MegaPackPurchaseFormSource purchaseFormSource)
        {
            _purchaseFormSource = purchaseFormSource;
        }

        public MegaPackEverywhereTextProvidersFactory()
        {
        }

        public PackForms.IPackFormsTextProvider CreatePackFormsTextProvider()
        {
            return new PackForms.MegaPackEverywhereTrialFormsTextProvider();
        }

        public PackFeatures.IPackFeaturesTextProvider CreatePackFeaturesTextProvider()
        {
            return new PackFeatures.MegaPackEverywhereTrialFeaturesTextProvider();
        }
    }
}
