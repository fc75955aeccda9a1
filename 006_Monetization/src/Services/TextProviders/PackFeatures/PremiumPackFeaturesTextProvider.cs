/*
 * Supplies the premium pack's short extras title and its four features, built once per instance in
 * the constructor.
 */
using System.Collections.Generic;
using Monetization.Resources;

namespace Monetization.Services.TextProviders.PackFeatures
{
    public class PremiumPackFeaturesTextProvider : IPackFeaturesTextProvider
    {
        public PremiumPackFeaturesTextProvider()
        {
            ExtraFeaturesTitle = Resources.Monetization.FVDPremiumPackSuperFeaturesTitleShort;
            // Features appear in the order 1, 3, 2, 4; the list order, not the resource number,
            // sets the display order.
            PackFeatures = new List<string>
            {
                Resources.Monetization.FVDPremiumPackFeature1, Resources.Monetization.FVDPremiumPackFeature3, Resources.Monetization.FVDPremiumPackFeature2,
                Resources.Monetization.FVDPremiumPackFeature4
            };
        }

        public string ExtraFeaturesTitle { get; }
        public List<string> PackFeatures { get; }
    }
}
