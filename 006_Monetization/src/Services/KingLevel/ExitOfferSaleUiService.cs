/*
 * Extends the waiting-key sale service for the exit offer. Initialization runs the base's first.
 * It then gives the container a waiting-key view model from the exit offer factory and hooks the
 * offer's own close event to the offer handler. The factory is passed to the base and also kept
 * here with its concrete type, because only that type creates the waiting-key view model. Tests
 * reach the container through the spy interface.
 */
using Common.DravotoDialogs;
using Common.Services;
using Monetization.ResultHandlers;
using Monetization.Services.KingLevel.Repositories;
using Monetization.ViewModels;

namespace Monetization.Services.KingLevel
{
    /// <summary>
    /// The exit offer's UI service, in an ExitOfferStateViewModel. The offer's own close button closes
    /// like the container's.
    /// </summary>
    public class ExitOfferSaleUiService : WaitingKeySaleUiService, IExitOfferSaleUiService, IExitOfferSaleUiServiceSpy
    {
        /// <summary>
        /// Typed copy of the factory given to the base; used only for CreateWaitingKeyViewModel.
        /// </summary>
        private readonly ExitOfferViewModelsFactory _viewModelsFactory;

        public ExitOfferSaleUiService(ExitOfferViewModelsFactory viewModelsFactory, INavigator navigator,
            INotifyDialogShower notifyDialogShower)
            : base(viewModelsFactory, navigator, notifyDialogShower)
        {
            _viewModelsFactory = viewModelsFactory;
        }

        IExitOfferStateViewModel IExitOfferSaleUiServiceSpy.ContainerViewModel => Container;

        /// <summary>
        /// Hides the base method with new, so the extra setup runs only through this class's type
        /// or IExitOfferSaleUiService. A call through a base-typed reference skips it.
        /// </summary>
        public new void InitializeViewModels(IOfferResultHandler offerHandler, IEnterKeyResultHandler enterKeyHandler)
        {
            base.InitializeViewModels(offerHandler, enterKeyHandler);
            // The cast on the next line assumes the offer view model is an ExitOfferViewModel,
            // which is what ExitOfferViewModelsFactory.CreateOfferViewModel builds.
            Container.WaitingKeyViewModel = _viewModelsFactory.CreateWaitingKeyViewModel();
            ((ExitOfferViewModel)Container.OfferViewModel).OnCloseButtonClicked += offerHandler.HandleClose;
        }
    }
}
