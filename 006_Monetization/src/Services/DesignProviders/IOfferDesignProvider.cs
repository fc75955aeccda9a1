using Monetization.Payments;

namespace Monetization.Services.DesignProviders
{
    /// <summary>
    /// How an offer looks in its purchase form.
    /// </summary>
    public interface IOfferDesignProvider
    {
        string GetPriceImage(IOffer offer);
    }
}
