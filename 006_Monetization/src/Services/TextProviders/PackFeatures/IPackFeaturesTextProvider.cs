/*
 * A pack's extra-features title and the list of its features.
 */
using System.Collections.Generic;

namespace Monetization.Services.TextProviders.PackFeatures
{
    public interface IPackFeaturesTextProvider
    {
        string ExtraFeaturesTitle { get; }
        List<string> PackFeatures { get; }
    }
}
