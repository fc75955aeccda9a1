/*
 * Implements IPackTextProvidersFactory for the new-design mega pack. Each call returns new form or
 * feature text providers, so callers never share an instance.
 */
using Monetization.Services.TextProviders.PackFeatures;
using Monetization.Services.TextProviders.PackForms;

namespace Monetization.Services.TextProviders
{
    public class MegaPackTextProvidersFactory : IPackTextProvidersFactory
    {
        public IPackFormsTextProvider CreatePackFormsTextProvider()
        {
            return new MegaPackNewDesignFormsTextProvider();
        }

        public IPackFeaturesTextProvider CreatePackFeaturesTextProvider()
        {
            return new MegaPackNewDesignFeaturesTextProvider();
        }
    }
}
