/*
 * Premium-support checkout text: it returns empty strings for Title, Description and
 * CheckoutFooter, and instead exposes a list of structured feature entries that the caller must
 * read separately.
 */
using System.Collections.Generic;
using Monetization.Resources;

namespace Monetization.Services.TextProviders.Checkout
{
    public class PremiumSupportTextProvider : CheckoutTextProviderBase
    {
        public PremiumSupportTextProvider()
        {
            // Four entries, each pairing the numbered header resource with the text resource of
            // the same number, in order 1 to 4.
            DescriptionFeatures = new List<PremiumSupportFeature>
            {
                new PremiumSupportFeature(Resources.Monetization.PremiumSupportExitOfferCheckoutFeature1Header, Resources.Monetization.PremiumSupportExitOfferCheckoutFeature1Text),
                new PremiumSupportFeature(Resources.Monetization.PremiumSupportExitOfferCheckoutFeature2Header, Resources.Monetization.PremiumSupportExitOfferCheckoutFeature2Text),
                new PremiumSupportFeature(Resources.Monetization.PremiumSupportExitOfferCheckoutFeature3Header, Resources.Monetization.PremiumSupportExitOfferCheckoutFeature3Text),
                new PremiumSupportFeature(Resources.Monetization.PremiumSupportExitOfferCheckoutFeature4Header, Resources.Monetization.PremiumSupportExitOfferCheckoutFeature4Text)

            };

        }

        /// <summary>
        /// The list itself can be changed, and CheckoutTextProvider holds a single shared instance,
        /// so any change to this list is seen by every caller of that instance.
        /// </summary>
        public List<PremiumSupportFeature> DescriptionFeatures { get; }

        public override string Title
        {
            get { return string.Empty; }
        }
        public override string Description
        {
            get { return string.Empty; }
        }
        public override string CheckoutFooter
        {
            get { return string.Empty; }
        }
    }
}
