/*
 * Drives the super sale UI service through one container window that holds an offer view and a key
 * entry view, recording what reaches the navigator and the result handlers. A nested factory
 * builds the view models as a host would. One Handler object serves as both the offer handler and
 * the key result handler, so its Calls list is a single ordered log. The service must be
 * initialised before any Show call, and only once. The facts then check visibility, messages and
 * navigation entries after sequences of show, validate and close calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Common.Tools;
using Monetization.Model.FVC;
using Monetization.Payments;
using Monetization.ResultHandlers;
using Monetization.Services.SuperSale;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.PackForms;
using Monetization.ViewModels;
using Tests.Helpers;
using Xunit;
using Texts = Monetization.Resources.Monetization;

namespace Tests.Monetization
{
    public class SuperSaleUiServiceTests
    {
        /// <summary>
        /// The super sale's view models, as a host builds them.
        /// </summary>
        private class SuperSaleViewModels : ISuperSalePackViewModelsFactory
        {
            /// <summary>
            /// One forms text provider is shared by the container and the offer view model, so both
            /// take their texts from the same source.
            /// </summary>
            private readonly IPackFormsTextProvider _texts = new MegaPackNewDesignFormsTextProvider();

            public ISuperSalePackStateViewModel CreatePackContainerViewModel() => new SuperSalePackStateViewModel(_texts);

            /// <summary>
            /// The offer costs 19.95 USD against a set price of 59.9 for the gold pack set. Its
            /// product is SuperSale, which the Handler log prints after "paypal ".
            /// </summary>
            public ISingleOfferViewModel CreateOfferViewModel() => new SuperSaleOfferViewModel(
                new Offer(19.95m, Products.SuperSale, PackType.SuperSalePack, OfferType.Unlimited, Currency.Usd), new CurrencyProvider(), _texts,
                new SuperSalePacksSetModel(new SuperSalePacksSet(PackType.GoldPack), 59.9m, 19.95m), CultureInfo.InvariantCulture);

            /// <summary>
            /// "Thank you!" is the message the key entry shows once a key is validated as good, as
            /// KeyValidationResultsGiveTheirMessages asserts.
            /// </summary>
            public IEnterKeyViewModel CreateEnterKeyViewModel() => new EnterKeyViewModel(new KeyValidationTextProvider("Thank you!"));
        }

        /// <summary>
        /// Implements both handler interfaces so that offer clicks and key entry events append to
        /// one list in the order they happen.
        /// </summary>
        private class Handler : IOfferResultHandler, IEnterKeyResultHandler
        {
            public readonly List<string> Calls = new List<string>();
            public void HandleAlreadyHaveKey() => Calls.Add("already have key");
            public void HandlePayWithPayPal(IOffer offer) => Calls.Add("paypal " + offer.Product);
            public void HandlePayWithCard(IOffer offer) => Calls.Add("card " + offer.Product);
            public void HandleClose() => Calls.Add("close");
            public void HandleKeyChanged(string key) => Calls.Add("key " + key);
            public void HandleEnteredKeyAccept(string key) => Calls.Add("accept " + key);
            public void HandleGetKeyLink() => Calls.Add("get key");
            public void HandleReactivateKeyLink(string key) => Calls.Add("reactivate " + key);
            public void HandleGetFreeKeyLink(string key) => Calls.Add("free key " + key);
        }

        private readonly Navigator _navigator = new Navigator();
        private readonly Handler _handler = new Handler();
        private readonly FvcSuperSalePackUiService _service;

        public SuperSaleUiServiceTests()
        {
            // The navigator fills both navigation parameters of the constructor, so every
            // navigate, close and dialog call lands in one log.
            _service = new FvcSuperSalePackUiService(new SuperSaleViewModels(), _navigator, _navigator);
        }

        /// <summary>
        /// Reaches the container through the spy interface the service exposes, letting the facts
        /// inspect the view models it owns.
        /// </summary>
        private ISuperSalePackStateViewModel Container => ((ISuperSalePackUiServiceSpy)_service).ContainerViewModel;

        [Fact]
        public void SaleShowsTheOfferThenKeyEntryInOneWindow()
        {
            _service.InitializeViewModels(_handler, _handler);

            // Showing the offer navigates to the container once; the later ShowEnterKey stays in
            // that window, as the single navigate entry asserted below shows.
            _service.ShowOffer();
            ((SuperSaleOfferViewModel)Container.OfferViewModel).PayPalCommand.Execute(null);
            _service.ShowEnterKey();
            Container.EnterKeyViewModel.Key = "SALE-1";
            // A result with these flags is asserted to show the illegal-key message. Setting Key
            // is the only key event that reaches the handler. CloseEnterKey closes the container,
            // yet the key view stays visible and the offer view hidden.
            _service.ApplyKeyValidationResult(new KeyValidationResult(false, false, "SALE-1", false, false, false));
            _service.CloseEnterKey();

            Assert.Equal(new[] { "navigate SuperSalePackStateViewModel", "close SuperSalePackStateViewModel" }, _navigator.Calls);
            Assert.Equal(new[] { "paypal SuperSale", "key SALE-1" }, _handler.Calls);
            Assert.True(Container.EnterKeyViewModel.IsVisible);
            Assert.False(Container.OfferViewModel.IsVisible);
            Assert.Equal(Texts.IllegalKeyMessage, ((EnterKeyViewModel)Container.EnterKeyViewModel).Message);
        }

        [Fact]
        public void KeyValidationResultsGiveTheirMessages()
        {
            _service.InitializeViewModels(_handler, _handler);
            var enterKey = (EnterKeyViewModel)Container.EnterKeyViewModel;

            // Before any result, the message is the empty-key instruction. Each later result
            // replaces it, so the flag pattern of each constructor call decides which message is
            // expected.
            Assert.Equal(Texts.EmptyKeyMessage, enterKey.Message);
            _service.ApplyKeyValidationResult(new KeyValidationResult(true, true, "K", false, false, false));
            Assert.Equal(Texts.KeyHasExpiredText, enterKey.Message);
            _service.ApplyKeyValidationResult(new KeyValidationResult(true, false, "K", false, true, false));
            Assert.Equal(Texts.AlreadyActivatedKeyMessage, enterKey.Message);
            Assert.True(enterKey.IsReactivateKeyVisible);
            _service.ApplyKeyValidationResult(new KeyValidationResult(true, false, "K", true, false, false));
            Assert.Equal(Texts.IllegalKeyMessage, enterKey.Message);
            // Accept is executed while the message reports an illegal key and does not reach the
            // handler. Only after a good result does the second Accept log "accept K".
            enterKey.AcceptCommand.Execute(null);
            _service.ApplyKeyValidationResult(new KeyValidationResult(true, false, "K", false, false, false));
            Assert.Equal("Thank you!", enterKey.Message);
            enterKey.AcceptCommand.Execute(null);

            Assert.Equal(new[] { "key K", "accept K" }, _handler.Calls);
            // Editing the key after a good result makes accepting unavailable again, so a changed
            // key needs a new validation.
            enterKey.Key = "L";
            Assert.False(enterKey.CanAcceptKey);
        }

        [Fact]
        public void ClosingResetsTheWindowAndKeyEntryIsDisabledWhileChecking()
        {
            _service.InitializeViewModels(_handler, _handler);
            _service.ShowOffer();
            // Closing through the container's own close command, below, reports "close" to the
            // handler. The second navigate entry shows that ShowEnterKey afterwards opens the
            // window again.
            var allowedWhileChecking = true;

            ((SuperSalePackStateViewModel)Container).CloseCommand.Execute(null);
            _service.ShowEnterKey();
            // The action runs while key entry is disabled. The throw proves that the service
            // re-enables AllowPressKey even when the check fails, while the exception still
            // propagates to the caller.
            Assert.Throws<InvalidOperationException>(() => _service.ExecuteInDisabledKeyEnterContext(() =>
            {
                allowedWhileChecking = Container.EnterKeyViewModel.AllowPressKey;
                throw new InvalidOperationException("check failed");
            }));

            Assert.Equal(new[] { "close" }, _handler.Calls);
            Assert.Equal(2, _navigator.Calls.FindAll(call => call.StartsWith("navigate")).Count);
            Assert.False(allowedWhileChecking);
            Assert.True(Container.EnterKeyViewModel.AllowPressKey);
        }

        [Fact]
        public void InstalledKeyIsShownFixedAndItsAcceptCloses()
        {
            _service.InitializeViewModels(_handler, _handler);

            // Showing an installed key fills the field and locks it. Accept then closes the window
            // without calling the handler, and the success dialog follows that close in the
            // navigator log.
            _service.ShowEnterKeyInstalled("MEGA-1");
            var installed = (EnterKeyViewModel)Container.EnterKeyViewModel;
            installed.AcceptCommand.Execute(null);
            _service.ShowSuccessDialog();

            Assert.Equal("MEGA-1", installed.Key);
            Assert.True(installed.IsEnterKeyFieldDisabled);
            Assert.True(installed.IsVisible);
            Assert.Empty(_handler.Calls);
            Assert.Equal(new[] { "navigate SuperSalePackStateViewModel", "close SuperSalePackStateViewModel", "dialog" }, _navigator.Calls);
        }

        [Fact]
        public void ServiceMustBeInitialisedOnce()
        {
            // Any Show call before InitializeViewModels throws, and a second initialisation throws
            // as well.
            Assert.Throws<InvalidOperationException>(() => _service.ShowOffer());
            _service.InitializeViewModels(_handler, _handler);
            Assert.Throws<InvalidOperationException>(() => _service.InitializeViewModels(_handler, _handler));
        }
    }
}
