/*
 * Creates the two text providers a pack form needs: one for the form's texts and one for its list
 * of features.
 */
using Monetization.Services.TextProviders.PackFeatures;
using Monetization.Services.TextProviders.PackForms;

namespace Monetization.Services.TextProviders
{
    public interface IPackTextProvidersFactory
    {
        IPackFormsTextProvider CreatePackFormsTextProvider();
        IPackFeaturesTextProvider CreatePackFeaturesTextProvider();
    }
}
