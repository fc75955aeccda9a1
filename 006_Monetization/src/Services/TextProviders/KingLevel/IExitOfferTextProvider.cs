/*
 * Texts of the exit offer. The purchase header titles the container; the rest are the offer's
 * header, three-part subheader, feature list and footer header, plus the two payment button
 * captions.
 */
using System.Collections.Generic;

namespace Monetization.Services.TextProviders.KingLevel
{
    public interface IExitOfferTextProvider
    {
        string PurchaseHeader { get; }
        string OfferHeader { get; }
        string OfferSubheaderPart1 { get; }
        string OfferSubheaderPart2 { get; }
        string OfferSubheaderPart3 { get; }
        List<string> OfferFeatures { get; }
        string OfferFooterHeader { get; }
        string PayPalButtonText { get; }
        string PayWithCardButtonText { get; }
    }
}
