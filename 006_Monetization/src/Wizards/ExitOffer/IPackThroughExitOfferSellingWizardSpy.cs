using Monetization.Services.KingLevel;

namespace Monetization.Wizards.ExitOffer
{
    /// <summary>
    /// Shows tests the wizard's state and the view models its UI service holds.
    /// </summary>
    public interface IPackThroughExitOfferSellingWizardSpy
    {
        IExitOfferSaleUiServiceSpy PackSaleUiService { get; }
        ExitOfferSellingState State { get; }
    }
}
