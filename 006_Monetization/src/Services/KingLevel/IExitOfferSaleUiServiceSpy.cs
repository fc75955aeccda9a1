using Monetization.ViewModels;

namespace Monetization.Services.KingLevel
{
    /// <summary>
    /// Shows tests the view models the exit offer's UI service holds.
    /// </summary>
    public interface IExitOfferSaleUiServiceSpy
    {
        IExitOfferStateViewModel ContainerViewModel { get; }
    }
}
