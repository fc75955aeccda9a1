/*
 * Holds a single offer text given at construction, which callers may later replace through its
 * setter.
 */
namespace Monetization.Services.TextProviders
{
    public class MegaPackButtonTextProvider : IMegaPackButtonTextProvider
    {
        public MegaPackButtonTextProvider(string offerText)
        {
            OfferText = offerText;
        }

        public string OfferText { get; set; }
    }
}
