/*
 * Runs the super-sale pack screen. InitializeViewModels must be called exactly once: it builds a
 * container view model holding an offer page and an enter-key page, and wires their events to the
 * supplied result handlers. After that, the Show* methods pick the page and navigate to the
 * container, while CloseEnterKey or the close button dismiss it. The _containerViewVisible flag
 * lets navigation happen once per showing, and it is cleared again on close. Every method that
 * calls EnsureInitialized, directly or through SetUserInputState, throws InvalidOperationException
 * until initialization has run.
 */
using System;
using Common.DravotoDialogs;
using Common.Services;
using Common.Tools;
using Monetization.ResultHandlers;
using Monetization.ViewModels;

namespace Monetization.Services.SuperSale
{
    public class FvcSuperSalePackUiService : IFvcSuperSalePackUiService, ISuperSalePackUiServiceSpy
    {
        #region viewmodels

        /// <summary>
        /// Null until InitializeViewModels assigns it; all pages and navigation go through this
        /// instance.
        /// </summary>
        public ISuperSalePackStateViewModel ContainerViewModel { get; private set; }
        public IShoppingCartViewModel ShoppingCartViewModel { get; private set; }

        #endregion

        private readonly ISuperSalePackViewModelsFactory _superSalePackViewModelsFactory;
        private readonly INavigator _navigator;
        private readonly INotifyDialogShower _notifyDialogShower;

        /// <summary>
        /// Becomes true when EnsureContainerViewVisible navigates, and false on a close click or
        /// CloseEnterKey, so repeated Show* calls do not navigate to the same container twice.
        /// </summary>
        private bool _containerViewVisible;
        /// <summary>
        /// Set only once and never cleared, so the service cannot be re-initialized with different
        /// handlers.
        /// </summary>
        private bool _isInitialized;

        public FvcSuperSalePackUiService(
            ISuperSalePackViewModelsFactory superSalePackViewModelsFactory,
            INavigator navigator,
            INotifyDialogShower notifyDialogShower)
        {
            _superSalePackViewModelsFactory = superSalePackViewModelsFactory;
            _navigator = navigator;
            _notifyDialogShower = notifyDialogShower;
        }

        public void InitializeViewModels(IOfferResultHandler offerHandler, IEnterKeyResultHandler enterKeyHandler)
        {
            // A second call throws instead of creating a new container and stacking another set of
            // event subscriptions.
            if (_isInitialized)
            {
                throw new InvalidOperationException("Already initialized");
            }
            _isInitialized = true;

            // The container is created first because both helper methods below assign their pages
            // into its properties.
            ContainerViewModel = _superSalePackViewModelsFactory.CreatePackContainerViewModel();
            InitializeOfferViewModel(offerHandler);
            InitializeEnterKeyViewModel(enterKeyHandler);


            // Handlers on the multicast event run in subscription order, so the offer handler sees
            // the close before the visibility flag is cleared; clearing it lets the next Show*
            // navigate again.
            ContainerViewModel.OnCloseClicked += offerHandler.HandleClose;
            ContainerViewModel.OnCloseClicked += () => _containerViewVisible = false;
        }

        public void ApplyKeyValidationResult(KeyValidationResult keyValidationResult)
        {
            EnsureInitialized();

            var enterKeyViewModel = ContainerViewModel.EnterKeyViewModel;

            // Key is written only when it differs from the validated key, so an unchanged key
            // causes no new Key assignment to reach the "Key" listener wired in
            // InitializeEnterKeyViewModel.
            if (!enterKeyViewModel.Key.Equals(keyValidationResult.Key))
            {
                enterKeyViewModel.Key = keyValidationResult.Key;
            }

            // The result is stored even when the key already matched, so a revalidation of the
            // same key still updates what the page shows.
            enterKeyViewModel.KeyValidationResult = keyValidationResult;
        }

        public void CloseEnterKey()
        {
            EnsureInitialized();

            // The navigator closes the container by its instance, and the flag is cleared so a
            // later Show* navigates to it again.
            _navigator.CloseByInstance(ContainerViewModel);
            _containerViewVisible = false;
        }

        /// <summary>
        /// Switches whether the enter-key page accepts key presses; it fails before initialization
        /// because it reads ContainerViewModel.
        /// </summary>
        private void SetUserInputState(bool isEnabled)
        {
            EnsureInitialized();

            ContainerViewModel.EnterKeyViewModel.AllowPressKey = isEnabled;
        }

        /// <summary>
        /// Key presses are off while the action runs and are turned back on in finally, so an
        /// exception from the action still re-enables input before it propagates to the caller.
        /// </summary>
        public void ExecuteInDisabledKeyEnterContext(Action action)
        {
            SetUserInputState(false);
            try
            {
                action();
            }
            finally
            {
                SetUserInputState(true);
            }
        }

        public void ShowEnterKey()
        {
            EnsureInitialized();

            // The page is switched before the visibility check, so an already shown container just
            // changes page, and a hidden one is navigated to with the enter-key page active.
            ContainerViewModel.SwitchTo(ContainerViewModel.EnterKeyViewModel);
            EnsureContainerViewVisible();
        }
        /// <summary>
        /// This method typically should not used. It is a temporary hack.
        /// </summary>
        public void ShowEnterKeyInstalled(string key)
        {
            EnsureInitialized();

            // A fresh enter-key page replaces the one built at initialization; its only subscriber
            // closes the container on accept, so none of the enterKeyHandler callbacks are
            // attached to it.
            ContainerViewModel.EnterKeyViewModel = _superSalePackViewModelsFactory.CreateEnterKeyViewModel();
            ContainerViewModel.EnterKeyViewModel.OnAcceptButtonClicked += s => CloseEnterKey();
            // Key is written while IsVisible is true, and IsVisible is reset to false in finally,
            // so the page is left hidden even if setting Key throws.
            try
            {
                ContainerViewModel.EnterKeyViewModel.IsVisible = true;
                ContainerViewModel.EnterKeyViewModel.Key = key;
            }
            finally
            {
                ContainerViewModel.EnterKeyViewModel.IsVisible = false;
            }

            // The key field is locked so the installed key shown here cannot be edited.
            ContainerViewModel.EnterKeyViewModel.IsEnterKeyFieldDisabled = true;
            // Because Key was just set to the same value, ApplyKeyValidationResult only stores
            // this result and does not rewrite Key.
            ApplyKeyValidationResult(new KeyValidationResult(true, false, key, false, false, false));
            ContainerViewModel.SwitchTo(ContainerViewModel.EnterKeyViewModel);
            EnsureContainerViewVisible();
        }

        public void ShowOffer()
        {
            EnsureInitialized();

            // Same sequence as ShowEnterKey: choose the offer page, then navigate only if the
            // container is not already shown.
            ContainerViewModel.SwitchTo(ContainerViewModel.OfferViewModel);
            EnsureContainerViewVisible();
        }

        public void ShowSuccessDialog()
        {
            EnsureInitialized();

            // Shows the notify dialog only; it does not close or switch the container.
            _notifyDialogShower.Show();
        }
        /// <summary>
        /// Guard called at the start of public operations; it throws when InitializeViewModels has
        /// not run.
        /// </summary>
        protected void EnsureInitialized()
        {
            if (!_isInitialized)
            {
                throw new InvalidOperationException("Not initialized");
            }
        }

        /// <summary>
        /// Routes the offer page's three buttons straight to the matching offer handler methods.
        /// </summary>
        private void InitializeOfferViewModel(IOfferResultHandler offerHandler)
        {
            ContainerViewModel.OfferViewModel = _superSalePackViewModelsFactory.CreateOfferViewModel();
            ContainerViewModel.OfferViewModel.OnAlreadyHaveKeyButtonClicked += offerHandler.HandleAlreadyHaveKey;
            ContainerViewModel.OfferViewModel.OnPayPalButtonClicked += offerHandler.HandlePayWithPayPal;
            ContainerViewModel.OfferViewModel.OnPayWithCardButtonClicked += offerHandler.HandlePayWithCard;
        }

        private void InitializeEnterKeyViewModel(IEnterKeyResultHandler enterKeyHandler)
        {
            ContainerViewModel.EnterKeyViewModel = _superSalePackViewModelsFactory.CreateEnterKeyViewModel();
            ContainerViewModel.EnterKeyViewModel.OnAcceptButtonClicked += enterKeyHandler.HandleEnteredKeyAccept;
            // PropertyChanged fires for any property, so only "Key" changes go on to the handler,
            // and each one passes the page's current Key.
            ContainerViewModel.EnterKeyViewModel.PropertyChanged += (o, args) =>
            {
                if (args.PropertyName == "Key")
                {
                    enterKeyHandler.HandleKeyChanged(ContainerViewModel.EnterKeyViewModel.Key);
                }
            };
            // These lambdas read Key through ContainerViewModel when the click happens, not when
            // they are subscribed, so each handler gets the key as it is at click time.
            ContainerViewModel.EnterKeyViewModel.OnGetKeyLinkClicked += (o, args) => enterKeyHandler.HandleGetKeyLink();
            ContainerViewModel.EnterKeyViewModel.OnReactivateKeyClicked +=
                (o, args) => enterKeyHandler.HandleReactivateKeyLink(ContainerViewModel.EnterKeyViewModel.Key);
            // The enter-key button ends up in the same HandleEnteredKeyAccept as
            // OnAcceptButtonClicked, here with the page's current Key.
            ContainerViewModel.EnterKeyViewModel.OnEnterKeyButtonClicked +=
                (o, args) => enterKeyHandler.HandleEnteredKeyAccept(ContainerViewModel.EnterKeyViewModel.Key);
            ContainerViewModel.EnterKeyViewModel.OnGetFreeKeyClicked +=
                (o, args) => enterKeyHandler.HandleGetFreeKeyLink(ContainerViewModel.EnterKeyViewModel.Key);
        }

        /// <summary>
        /// The flag is set before NavigateTo, and navigation is skipped while it is true, so
        /// back-to-back Show* calls navigate only once until a close clears it.
        /// </summary>
        protected void EnsureContainerViewVisible()
        {
            if (!_containerViewVisible)
            {
                _containerViewVisible = true;
                _navigator.NavigateTo(ContainerViewModel);
            }
        }
    }
}
