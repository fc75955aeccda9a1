/*
 * Builds a checkout description for full-feature products once, in the constructor, and leaves
 * Title and CheckoutFooter empty. The constructor picks a feature list: the build toggle is
 * checked first, then the split-test group, and otherwise the default list is used. It then lays
 * out the text as a header, bullet lines, a blank line and the special-offer text.
 */
using System.Collections.Generic;
using System.Text;
using Monetization.Resources;

namespace Monetization.Services.TextProviders.Checkout
{
    public class AllFeaturesCheckoutTextProvider : CheckoutTextProviderBase
    {
        public AllFeaturesCheckoutTextProvider()
        {
            string featureList;
            // The build toggle wins over the split test, so the split-test group is not consulted
            // when the toggle is on.
            if (Toggling.Configuration.IsEnabled<Toggling.FoundlingBuildConfigToggle>())
            {
                // Joining with "\n- " leaves the first item without a bullet; the "- " added below
                // supplies it. For example, items A and B give "A\n- B", which becomes "- A\n- B".
                featureList = string.Join("\n- ", AllFoundlingFeatureList);
            }
            else if (SplitTesting.SplitTests.WasAdded<SplitTesting.Tests.OfferwallOnSecondConversionSplitTest>()
                && SplitTesting.SplitTests.GetSplitTestGroupFor<SplitTesting.Tests.OfferwallOnSecondConversionSplitTest>()
                == SplitTesting.Tests.OfferwallOnSecondConversionSplitTest.Groups.Enabled)
            {
                // In the enabled split-test group, feature 11 becomes the first bullet, ahead of
                // the eight default features.
                featureList = $"{Resources.Monetization.FVCMegaPackFeatureNewDesign11}\n- " +
                    string.Join("\n- ", AllFeatureList);
            }
            else
            {
                featureList = string.Join("\n- ", AllFeatureList);
            }

            // The result reads: header, newline, bullet lines, an empty line, then the
            // special-offer text.
            var descriptionBuilder = new StringBuilder(Resources.Monetization.InappCheckoutAllProductFeaturesTitle);
            descriptionBuilder.Append('\n')
                .Append("- " + featureList)
                .Append("\n\n")
                .Append(Resources.Monetization.InappCheckoutSpecialOffer);
            Description = descriptionBuilder.ToString();
        }

        public override string Title
        {
            get { return string.Empty; }
        }
        /// <summary>
        /// Get-only, so it is fixed by the constructor; toggle or split-test changes after
        /// construction do not alter it.
        /// </summary>
        public override string Description { get; }
        public override string CheckoutFooter
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Static initializers run at type initialization, before any constructor, so both lists
        /// are ready when the constructor uses them; entries appear in the order written here, not
        /// in numeric order.
        /// </summary>
        private static readonly List<string> AllFeatureList = new List<string>
        {
            Resources.Monetization.FVCMegaPackFeatureNewDesign1,
            Resources.Monetization.FVCMegaPackFeatureNewDesign2,
            Resources.Monetization.FVCMegaPackFeatureNewDesign9,
            Resources.Monetization.FVCMegaPackFeatureNewDesign10,
            Resources.Monetization.FVCMegaPackFeatureNewDesign6,
            Resources.Monetization.FVCMegaPackFeatureNewDesign7,
            Resources.Monetization.FVCMegaPackFeatureNewDesign8,
            Resources.Monetization.FVCMegaPackFeatureNewDesign4
        };

        private static readonly List<string> AllFoundlingFeatureList = new List<string>
        {
            Resources.Monetization.FoundlingMegaPackFeatureNewDesign1,
            Resources.Monetization.FoundlingMegaPackFeatureNewDesign2,
            Resources.Monetization.FoundlingMegaPackFeatureNewDesign3,
            Resources.Monetization.FoundlingMegaPackFeatureNewDesign4,
            Resources.Monetization.FoundlingMegaPackFeatureNewDesign5,
            Resources.Monetization.FoundlingMegaPackFeatureNewDesign6
        };
    }
}
