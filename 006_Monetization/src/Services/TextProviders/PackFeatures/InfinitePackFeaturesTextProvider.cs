/*
 * Supplies an empty extras title and an empty feature list; each instance gets its own list, so
 * items a caller adds affect only that instance.
 */
using System.Collections.Generic;

namespace Monetization.Services.TextProviders.PackFeatures
{
    public class InfinitePackFeaturesTextProvider : IPackFeaturesTextProvider
    {
        public InfinitePackFeaturesTextProvider()
        {
            ExtraFeaturesTitle = string.Empty;
            PackFeatures = new List<string>();
        }

        public string ExtraFeaturesTitle { get; }
        public List<string> PackFeatures { get; }
    }
}
