using Common.DravotoDialogs;
using Common.Services;
using Monetization.ResultHandlers;
using Monetization.Services.KingLevel.Repositories;
using Monetization.Services.SuperSale;
using Monetization.ViewModels;

namespace Monetization.Services.KingLevel
{
    /// <summary>
    /// Works as the super sale's UI service does, in an ExitOfferStateViewModel that also holds the
    /// waiting for a fetched key. The offer's own close button closes like the container's.
    /// </summary>
    public class ExitOfferSaleUiService : FvcSuperSalePackUiService, IExitOfferSaleUiService, IExitOfferSaleUiServiceSpy
    {
        private readonly ExitOfferViewModelsFactory _viewModelsFactory;

        public ExitOfferSaleUiService(ExitOfferViewModelsFactory viewModelsFactory, INavigator navigator,
            INotifyDialogShower notifyDialogShower)
            : base(viewModelsFactory, navigator, notifyDialogShower)
        {
            _viewModelsFactory = viewModelsFactory;
        }

        IExitOfferStateViewModel IExitOfferSaleUiServiceSpy.ContainerViewModel => Container;

        private IExitOfferStateViewModel Container => (IExitOfferStateViewModel)ContainerViewModel;

        public new void InitializeViewModels(IOfferResultHandler offerHandler, IEnterKeyResultHandler enterKeyHandler)
        {
            base.InitializeViewModels(offerHandler, enterKeyHandler);
            Container.WaitingKeyViewModel = _viewModelsFactory.CreateWaitingKeyViewModel();
            ((ExitOfferViewModel)Container.OfferViewModel).OnCloseButtonClicked += offerHandler.HandleClose;
        }

        public void ShowWaitingKey()
        {
            EnsureInitialized();

            Container.SwitchTo(Container.WaitingKeyViewModel);
            EnsureContainerViewVisible();
        }

        /// <summary>
        /// Key entry with the fetched key in it, which is checked like a typed one.
        /// </summary>
        public void ShowReceivedKey(string key)
        {
            ShowEnterKey();
            Container.EnterKeyViewModel.Key = key;
        }
    }
}
