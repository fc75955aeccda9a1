using Common.DravotoDialogs;
using Common.Services;
using Monetization.Services.SuperSale;
using Monetization.ViewModels;

namespace Monetization.Services
{
    /// <summary>
    /// Works as the super sale's UI service does, in a container that also holds the waiting for a key
    /// fetched after the payment, and shows that key in key entry once it is there.
    /// </summary>
    public abstract class WaitingKeySaleUiService : FvcSuperSalePackUiService
    {
        protected WaitingKeySaleUiService(ISuperSalePackViewModelsFactory viewModelsFactory, INavigator navigator,
            INotifyDialogShower notifyDialogShower)
            : base(viewModelsFactory, navigator, notifyDialogShower)
        {
        }

        protected IExitOfferStateViewModel Container => (IExitOfferStateViewModel)ContainerViewModel;

        public void ShowWaitingKey()
        {
            Show(Container.WaitingKeyViewModel);
        }

        /// <summary>
        /// Key entry with the fetched key in it, which is checked like a typed one.
        /// </summary>
        public void ShowReceivedKey(string key)
        {
            ShowEnterKey();
            Container.EnterKeyViewModel.Key = key;
        }

        protected void Show(IViewModelWithVisibility viewModel)
        {
            EnsureInitialized();

            Container.SwitchTo(viewModel);
            EnsureContainerViewVisible();
        }
    }
}
