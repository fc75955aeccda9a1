/*
 * Fills the King-level purchase form texts from Monetization resources once, at construction.
 * These include a fixed four-item feature list and the PayPal and card button labels.
 */
using System.Collections.Generic;

namespace Monetization.Services.TextProviders.KingLevel
{
    using Monetization.Resources;

    public class KingLevelFormsTextProvider : IKingLevelFormTextProvider
    {
        public KingLevelFormsTextProvider()
        {
            // Uses the same resource entry as the conversion premium pack form header.
            PurchaseHeader = Monetization.FVDInstallDravotoVideoDownloaderPremiumPack;
            KingPackHeader = Monetization.KingPackHeader;
            KingPackSubheaderPart1 = Monetization.FvdKingPackSubheaderPart1;
            KingPackSubheaderPart2 = Monetization.FvdKingPackSubheaderPart2;
            KingPackSubheaderPart3 = Monetization.FvdKingPackSubheaderPart3;

            // Each instance gets its own list. The property is get-only, but any holder of the
            // reference can still change the list's contents.
            KingPackFeatures = new List<string>
            {
                Monetization.FvdKingPackFeature1,
                Monetization.FvdKingPackFeature2,
                Monetization.FvdKingPackFeature3,
                Monetization.FvdKingPackFeature4
            };

            PayPalButtonText = Monetization.PayPalButtonText;
            PayWithCardButtonText = Monetization.BuyButtonText;
        }
        
        public string PurchaseHeader { get; }
        public string KingPackHeader { get; }
        public string KingPackSubheaderPart1 { get; }
        public string KingPackSubheaderPart2 { get; }
        public string KingPackSubheaderPart3 { get; }

        public List<string> KingPackFeatures { get; }

        public string PayPalButtonText { get; }
        public string PayWithCardButtonText { get; }
    }
}
