/*
 * Texts of the king level purchase form: the purchase header, the pack's header and three-part
 * subheader, its feature list, and the PayPal and card button captions.
 */
using System.Collections.Generic;

namespace Monetization.Services.TextProviders.KingLevel
{
    public interface IKingLevelFormTextProvider
    {
        string PurchaseHeader { get; }
        string KingPackHeader { get; }
        string KingPackSubheaderPart1 { get; }
        string KingPackSubheaderPart2 { get; }
        string KingPackSubheaderPart3 { get; }
        List<string> KingPackFeatures { get; }
        string PayPalButtonText { get; }
        string PayWithCardButtonText { get; }
    }
}
