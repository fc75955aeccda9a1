/*
 * Texts of the discount offer, which DiscountOfferViewModel passes on unchanged.
 */
namespace Monetization.Services.TextProviders
{
    public interface IDiscountOfferTextProvider
    {
        string PackName { get; }
        string PackOffer { get; }
        string OfferText { get; }
        string TimerText { get; }
    }
}
