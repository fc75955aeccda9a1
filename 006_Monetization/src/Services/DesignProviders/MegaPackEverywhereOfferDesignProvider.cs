using Monetization.Payments;

namespace Monetization.Services.DesignProviders
{
    /// <summary>
    /// The mega pack's offers show the trial, the monthly plan and the lifetime pack each with its own
    /// picture.
    /// </summary>
    public class MegaPackEverywhereOfferDesignProvider : IOfferDesignProvider
    {
        public string GetPriceImage(IOffer offer)
        {
            switch (offer.Type)
            {
                case OfferType.OneTimeSubscriptionOfferRegularPrice7Days:
                    return "../../Images/Offers/mega_trial.png";
                case OfferType.OneTimeSubscriptionOfferRegularPrice1Month:
                    return "../../Images/Offers/mega_month.png";
                default:
                    return "../../Images/Offers/mega_lifetime.png";
            }
        }
    }
}
