/*
 * Two pack-feature providers, each setting an extras title and an ordered feature list in the
 * constructor. The everywhere-trial provider uses the six-item Foundling list when the build
 * toggle is on. Otherwise it uses eight FVC features and, in the enabled split-test group, inserts
 * feature 11 at the front. The new-design provider never checks the toggle: it always starts from
 * its own eight-item FVC order, with the same split-test insertion.
 */
using System.Collections.Generic;
using Monetization.Resources;

namespace Monetization.Services.TextProviders.PackFeatures
{
    public class MegaPackEverywhereTrialFeaturesTextProvider : IPackFeaturesTextProvider
    {
        public MegaPackEverywhereTrialFeaturesTextProvider()
        {
            ExtraFeaturesTitle = Resources.Monetization.FVCMegaPackNewDesignExtraFeaturesTitle;
            // The build toggle is checked first and, when it is on, the constructor returns early,
            // so the split test cannot change the Foundling list.
            if (Toggling.Configuration.IsEnabled<Toggling.FoundlingBuildConfigToggle>())
            {
                PackFeatures = new List<string>
                {
                    Resources.Monetization.FoundlingMegaPackFeatureNewDesign1,
                    Resources.Monetization.FoundlingMegaPackFeatureNewDesign2,
                    Resources.Monetization.FoundlingMegaPackFeatureNewDesign3,
                    Resources.Monetization.FoundlingMegaPackFeatureNewDesign4,
                    Resources.Monetization.FoundlingMegaPackFeatureNewDesign5,
                    Resources.Monetization.FoundlingMegaPackFeatureNewDesign6
                };
                return;
            }

            // The display order puts feature 2 before feature 1, then 9, 10, 6, 7, 8 and 4.
            PackFeatures = new List<string>
            {
                Resources.Monetization.FVCMegaPackFeatureNewDesign2,
                Resources.Monetization.FVCMegaPackFeatureNewDesign1,
                Resources.Monetization.FVCMegaPackFeatureNewDesign9,
                Resources.Monetization.FVCMegaPackFeatureNewDesign10,
                Resources.Monetization.FVCMegaPackFeatureNewDesign6,
                Resources.Monetization.FVCMegaPackFeatureNewDesign7,
                Resources.Monetization.FVCMegaPackFeatureNewDesign8,
                Resources.Monetization.FVCMegaPackFeatureNewDesign4
            };

            if (SplitTesting.SplitTests.WasAdded<SplitTesting.Tests.OfferwallOnSecondConversionSplitTest>()
                && SplitTesting.SplitTests.GetSplitTestGroupFor<SplitTesting.Tests.OfferwallOnSecondConversionSplitTest>()
                == SplitTesting.Tests.OfferwallOnSecondConversionSplitTest.Groups.Enabled)
            {
                // Insert(0) moves the existing items down one place, so the list grows from 8 to 9
                // entries, with feature 11 first.
                PackFeatures.Insert(0, Resources.Monetization.FVCMegaPackFeatureNewDesign11);
            }
        }

        public string ExtraFeaturesTitle { get; }
        /// <summary>
        /// Get-only, but the list itself can be changed, so callers see and share one mutable list
        /// per instance.
        /// </summary>
        public List<string> PackFeatures { get; }
    }

    public class MegaPackNewDesignFeaturesTextProvider : IPackFeaturesTextProvider
    {
        public MegaPackNewDesignFeaturesTextProvider()
        {
            ExtraFeaturesTitle = Resources.Monetization.FVCMegaPackNewDesignExtraFeaturesTitle;
            // Unlike the everywhere-trial provider, this order alternates between features 1–4 and
            // 5–8: 1, 5, 2, 6, 3, 7, 4, 8.
            PackFeatures = new List<string>
            {
                Resources.Monetization.FVCMegaPackFeatureNewDesign1,
                Resources.Monetization.FVCMegaPackFeatureNewDesign5,
                Resources.Monetization.FVCMegaPackFeatureNewDesign2,
                Resources.Monetization.FVCMegaPackFeatureNewDesign6,
                Resources.Monetization.FVCMegaPackFeatureNewDesign3,
                Resources.Monetization.FVCMegaPackFeatureNewDesign7,
                Resources.Monetization.FVCMegaPackFeatureNewDesign4,
                Resources.Monetization.FVCMegaPackFeatureNewDesign8
            };

            if (SplitTesting.SplitTests.WasAdded<SplitTesting.Tests.OfferwallOnSecondConversionSplitTest>()
                && SplitTesting.SplitTests.GetSplitTestGroupFor<SplitTesting.Tests.OfferwallOnSecondConversionSplitTest>()
                == SplitTesting.Tests.OfferwallOnSecondConversionSplitTest.Groups.Enabled)
            {
                // Same split-test rule: in the enabled group, feature 11 is placed first, giving
                // nine entries.
                PackFeatures.Insert(0, Resources.Monetization.FVCMegaPackFeatureNewDesign11);
            }
        }

        public string ExtraFeaturesTitle { get; }
        public List<string> PackFeatures { get; }
    }
}
