/*
 * The offer text shown on the mega pack's button.
 */
namespace Monetization.Services.TextProviders
{
    public interface IMegaPackButtonTextProvider
    {
        string OfferText { get; }
    }
}
