/*
 * Builds the one-week trial checkout text once, in the constructor: a description of two features
 * and a three-line footer. The title is empty. As in the full-feature provider, the build toggle
 * is checked before the split-test group, and the enabled group adds feature 11 as the first
 * bullet.
 */
using System.Text;
using Monetization.Resources;

namespace Monetization.Services.TextProviders.Checkout
{
    public class OneWeekTrialTextProvider : CheckoutTextProviderBase
    {
        public OneWeekTrialTextProvider()
        {
            string featureList;
            if (Toggling.Configuration.IsEnabled<Toggling.FoundlingBuildConfigToggle>())
            {
                // Unlike the full-feature provider, these lists are written out with their "- "
                // prefixes already in place, so they are appended as they are.
                featureList =
                    $"- {Resources.Monetization.FoundlingMegaPackFeatureNewDesign1}\n- {Resources.Monetization.FoundlingMegaPackFeatureNewDesign2}";
            }
            else if (SplitTesting.SplitTests.WasAdded<SplitTesting.Tests.OfferwallOnSecondConversionSplitTest>()
                && SplitTesting.SplitTests.GetSplitTestGroupFor<SplitTesting.Tests.OfferwallOnSecondConversionSplitTest>()
                == SplitTesting.Tests.OfferwallOnSecondConversionSplitTest.Groups.Enabled)
            {
                featureList =
                    $"- {Resources.Monetization.FVCMegaPackFeatureNewDesign11}\n- {Resources.Monetization.FVCMegaPackFeatureNewDesign1}\n- {Resources.Monetization.FVCMegaPackFeatureNewDesign2}";
            }
            else
            {
                featureList =
                    $"- {Resources.Monetization.FVCMegaPackFeatureNewDesign1}\n- {Resources.Monetization.FVCMegaPackFeatureNewDesign2}";
            }

            // Layout: header, newline, bullet lines, three empty lines, then the special-offer
            // text.
            var descriptionBuilder = new StringBuilder(Resources.Monetization.InappCheckoutTwoProductFeaturesTitle);
            descriptionBuilder.Append('\n')
                .Append(featureList)
                .Append("\n\n\n\n")
                .Append(Resources.Monetization.InappCheckoutSpecialOffer);
            Description = descriptionBuilder.ToString();

            // The footer is the promo line, the final-charge line and the cancel-trial line, each
            // separated by a single newline.
            var footerBuilder = new StringBuilder(Resources.Monetization.InappCheckoutPromoDescription);
            footerBuilder.Append('\n')
                .Append(Resources.Monetization.InappCheckoutFinishChargeDescription)
                .Append('\n')
                .Append(Resources.Monetization.InappCheckoutCancelTrialDescription);
            CheckoutFooter = footerBuilder.ToString();
        }

        public override string Title
        {
            get { return string.Empty; }
        }
        public override string Description { get; }
        public override string CheckoutFooter { get; }
    }
}
