/*
 * Runs an exit-offer sale of a pack by pairing an exit-offer state machine with a UI service.
 * Handler methods called from the views fire triggers, and the state machine's events, subscribed
 * in the constructor, show the offer, key-entry and success windows, start payments and send
 * analytics. Once a payment URL opens, the wizard only fires UrlOpened and does not follow the
 * payment's outcome or fetch a key. Start must be called, and it opens the offer only when the
 * pack is not installed.
 */
using System;
using Analytics;
using Analytics.Events.FVC;
using Common.Models;
using Common.Services;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Packs.Downloader;
using Monetization.Payments;
using Monetization.ResultHandlers;
using Monetization.Services;
using Monetization.Services.KingLevel;
using Monetization.Services.ReactivateKey;

namespace Monetization.Wizards.ExitOffer
{
    /// <summary>
    /// Serves both as the wizard callers start and as the offer, close and key-entry handler the
    /// view models call back into.
    /// </summary>
    public class FvdPackThroughExitOfferSellingWizard : IPackThroughExitOfferSellingWizard, IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler, IPackThroughExitOfferSellingWizardSpy
    {
        private readonly IPack _sellingPack;
        private readonly IAnalytics _analytics;
        private readonly ILicenseChecker _licenseChecker;
        private readonly IExitOfferSaleStateMachine _stateMachine;
        private readonly IExitOfferSaleUiService _packSaleUiService;

        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;

        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        private readonly IDotNetFrameworkVersionChecker _dotNetFrameworkVersionChecker;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IExitOfferEventsFactory _exitOfferEventsFactory;
        /// <summary>
        /// Compared with "FVC" on each PayPal click to decide whether an extra click event is
        /// logged; Equals is called on it, so it must not be null.
        /// </summary>
        private string _application;
        
        public event Action Completed;

        public event Action OfferDeclined;

        public event Action OfferAccepted;

        public ExitOfferSellingState State => _stateMachine.CurrentState;

        public FvdPackThroughExitOfferSellingWizard(IPack sellingPack, IAnalytics analytics,
            ILicenseChecker licenseChecker, IExitOfferSaleStateMachine stateMachine,
            IExitOfferSaleUiService packSaleUiService, IKeyActivationStatisticsSender keyActivationStatisticsSender,
            IPaymentSystem payPalPaymentSystem,
            IPaymentSystem fastSpringPaymentSystem, IPaymentSystem inAppFastSpringPaymentSystem,
            IDotNetFrameworkVersionChecker dotNetFrameworkVersionChecker, ICompatibilityChecker inAppCompatibilityChecker,
            IReactivateKeyService reactivateKeyService, IExitOfferEventsFactory exitOfferEventsFactory,string application)
        {
            _sellingPack = sellingPack;
            _analytics = analytics;
            _licenseChecker = licenseChecker;
            _stateMachine = stateMachine;
            _packSaleUiService = packSaleUiService;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _dotNetFrameworkVersionChecker = dotNetFrameworkVersionChecker;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;

            // The wizard is passed for both view-model callbacks because it implements the handler
            // interfaces itself.
            _packSaleUiService.InitializeViewModels(this,this);
            // Each state machine event maps to one private handler; the state machine decides
            // which handler runs next.
            _stateMachine.OfferShow += ShowOffer;
            _stateMachine.EnterKeyShow += KeyEnter;
            _stateMachine.UrlPayPalOpening += UrlPayPalOpening;
            _stateMachine.UrlFastspringOpening += UrlFastspringOpening;
            _stateMachine.EnterKeyTyping += KeyEnterTyping;
            _stateMachine.EnterKeyAccept += KeyEnterAccept;
            _stateMachine.SuccessDialog += ShowSuccessDialog;
            _stateMachine.EnterKeyInstalled += EnterKeyInstalled;
            // Relayed to this wizard's own events with null checks, so having no subscriber is
            // allowed.
            _stateMachine.Completed += () => Completed?.Invoke();
            _stateMachine.OfferDeclined += () => OfferDeclined?.Invoke();
            _reactivateKeyService = reactivateKeyService;
            _exitOfferEventsFactory = exitOfferEventsFactory;
            _application = application;
        }

        /// <summary>
        /// The cast requires the injected UI service to also implement the spy interface; otherwise
        /// reading this property throws InvalidCastException.
        /// </summary>
        public IExitOfferSaleUiServiceSpy PackSaleUiService => (IExitOfferSaleUiServiceSpy)_packSaleUiService;

        public void HandleClose()
        {
            _analytics.HandleEvent(_exitOfferEventsFactory.CreateKingLevelClosedEvent());
            _stateMachine.Fire(ExitOfferStateMachineTrigger.CloseClicked);
        }

        public void HandleAlreadyHaveKey()
        {
            _stateMachine.Fire(ExitOfferStateMachineTrigger.OfferAlreadyHaveKeyClicked);
        }

        public void HandlePayWithPayPal(IOffer offer)
        {
            _stateMachine.Fire(ExitOfferStateMachineTrigger.OfferPayPalButtonClicked, offer);
        }

        public void HandlePayWithCard(IOffer offer)
        {
            _stateMachine.Fire(ExitOfferStateMachineTrigger.OfferFastSpringButtonClicked, offer);
        }

        public void HandleKeyChanged(string key)
        {
            _stateMachine.Fire(ExitOfferStateMachineTrigger.EnterKeyTyping, key);
        }

        /// <summary>
        /// Fires EnterKeyAccept directly, with no analytics of its own.
        /// </summary>
        public void HandleEnteredKeyAccept(string key)
        {
            _stateMachine.Fire(ExitOfferStateMachineTrigger.EnterKeyAccept, key);
        }

        public void HandleGetKeyLink()
        {
            _stateMachine.Fire(ExitOfferStateMachineTrigger.EnterKeyGetKey);
        }

        /// <summary>
        /// Reactivation bypasses the state machine. On success it activates the pack, sends
        /// statistics if a sender exists, and closes the key window; on failure nothing happens.
        /// </summary>
        public void HandleReactivateKeyLink(string key)
        {
            if (_reactivateKeyService.TryReactivateKey(key))
            {
                _sellingPack.Activate(key);
                _keyActivationStatisticsSender?.SendKeyActivation(key);
                _packSaleUiService.CloseEnterKey();
            }
        }

        /// <summary>
        /// A free key is not offered by this wizard, so this always throws.
        /// </summary>
        public void HandleGetFreeKeyLink(string key)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// For an installed pack nothing is logged and the state machine is not touched.
        /// </summary>
        public void Start()
        {
            if (!_sellingPack.IsInstalled)
            {
                _analytics.HandleEvent(_exitOfferEventsFactory.CreateKingLevelOpenedEvent());
                _stateMachine.Fire(ExitOfferStateMachineTrigger.OfferShow);
            }
        }

        private void ShowOffer(object sender, EventArgs e)
        {
            _packSaleUiService.ShowOffer();
        }

        private void KeyEnter(object sender, EventArgs e)
        {
            _packSaleUiService.ShowEnterKey();
        }

        /// <summary>
        /// The PaymentInfo gets a new session id but is not kept. The extra click event is sent
        /// only when the application string equals "FVC" exactly, since string Equals is an
        /// ordinal, case-sensitive comparison.
        /// </summary>
        private void UrlPayPalOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            OfferAccepted?.Invoke();

            _payPalPaymentSystem.Pay(new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer));
            _analytics.HandleEvent(_exitOfferEventsFactory.CreateKingLevelPayPalUnlimitedClickEvent());
            if (_application.Equals("FVC"))
            {
                _analytics.HandleEvent(new ClickPaymentButtonEvent("Exit Offer Gold Pack", "PP", offerAcceptedEventArgs.Offer.Type.ToString()));
            }
            _stateMachine.Fire(ExitOfferStateMachineTrigger.UrlOpened);
        }

        private void UrlFastspringOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            OfferAccepted?.Invoke();

            UrlFastspringOpeningInternal(new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer));
            _stateMachine.Fire(ExitOfferStateMachineTrigger.UrlOpened);
        }
        /// <summary>
        /// Uses the in-app FastSpring system when the compatibility checker allows it, and the
        /// regular FastSpring system otherwise; the click event is logged after either.
        /// </summary>
        private void UrlFastspringOpeningInternal(PaymentInfo paymentInfo)
        {
            if (_inAppCompatibilityChecker.IsCompatible())
            {
                _inAppFastSpringPaymentSystem.Pay(paymentInfo);
            }
            else
            {
                _fastSpringPaymentSystem.Pay(paymentInfo);
            }

            _analytics.HandleEvent(_exitOfferEventsFactory.CreateKingLevelFastSpringUnlimitedClickEvent());
        }

        /// <summary>
        /// The validation result stays local and goes to both the reactivation service and the UI.
        /// </summary>
        private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
        {
            var keyValidationResult = _licenseChecker.CheckKey(e.Key,true);
            _reactivateKeyService.HandleKeyValidationResult(keyValidationResult);
            _packSaleUiService.ApplyKeyValidationResult(keyValidationResult);
        }

        /// <summary>
        /// The order is: activate, send statistics if a sender exists, fire SuccessDialogShow, then
        /// close the key window.
        /// </summary>
        private void KeyEnterAccept(object sender, KeyChangedEventArgs  e)
        {
            _sellingPack.Activate(e.Key);
            _keyActivationStatisticsSender?.SendKeyActivation(e.Key);
            _stateMachine.Fire(ExitOfferStateMachineTrigger.SuccessDialogShow);
            _packSaleUiService.CloseEnterKey();
        }

        private void ShowSuccessDialog(object sender, EventArgs e)
        {
            _packSaleUiService.ShowSuccessDialog();
        }

        private void EnterKeyInstalled(object sender, KeyChangedEventArgs e)
        {
            _packSaleUiService.ShowEnterKeyInstalled(e.Key);
        }
    }
}
