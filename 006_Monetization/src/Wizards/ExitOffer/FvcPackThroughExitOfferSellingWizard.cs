/*
 * Runs an exit-offer sale of a pack by pairing an exit-offer state machine with a UI service.
 * Handler methods called from the views only fire triggers, and the state machine's events,
 * subscribed in the constructor, do the work: they show windows, start payments, send analytics
 * and fire follow-up triggers. Two values are shared between handlers. The current payment info is
 * set when a payment URL opens and read later by the unlimited-product check and the key
 * auto-activation path. The last key validation result is set while a key is typed and read when
 * the key window closes. Start must be called to open the offer, and after a card payment for
 * certain products the wizard waits for a payment to be detected and a key to be retrieved
 * automatically.
 */
using System;
using Analytics;
using Analytics.Events.FVC;
using Common.Experiments.Tools;
using Common.Models;
using Common.Tools;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Packs.ExitOffer;
using Monetization.Payments;
using Monetization.ResultHandlers;
using Monetization.Services;
using Monetization.Services.InApp;
using Monetization.Services.KeyAutoActivation;
using Monetization.Services.KingLevel;
using Monetization.Services.ReactivateKey;
using Toggling;
using ApplicationSettings = Common.ApplicationSettings;

namespace Monetization.Wizards.ExitOffer
{
    /// <summary>
    /// Serves both as the wizard callers start and as the offer, close and key-entry handler the
    /// view models call back into; the spy interface exposes the UI service for inspection.
    /// </summary>
    public class FvcPackThroughExitOfferSellingWizard : IPackThroughExitOfferSellingWizard, IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler, IPackThroughExitOfferSellingWizardSpy
    {
        private readonly IPack _sellingPack;
        private readonly IAnalytics _analytics;
        private readonly ILicenseChecker _licenseChecker;
        private readonly IExitOfferSaleStateMachine _stateMachine;
        private readonly IExitOfferSaleUiService _packSaleUiService;

        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        

        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        private readonly IPaymentSystem _paddlePaymentSystem;
        private readonly IPaymentSystem _inAppPaddlePaymentSystem;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IExitOfferEventsFactory _exitOfferEventsFactory;
        private readonly IExtendablePaymentParametersBuilder _paymentParametersBuilder;
        private readonly IInAppSuccessfulPaymentDetector _inAppSuccessfulPaymentDetector;
        private readonly IAutoActivationService _autoActivationService;
        private readonly ApplicationSettings _applicationSettings;
        /// <summary>
        /// Invoked each time it is needed rather than once, so its answer can change between Start,
        /// the card click and the in-app close. When true, Start shows the offer even for an
        /// installed pack, card analytics use the "Upsale" source, and closing the in-app window
        /// fires CloseClicked without any key check.
        /// </summary>
        private readonly Func<bool> _isNeedToShowPremiumSupportExitWindow;

        /// <summary>
        /// Null until a PayPal or card URL opens; IsUnlimitedProduct, the payment-detected handler
        /// and InAppClosed all dereference it, so they rely on a payment having been started first.
        /// </summary>
        private PaymentInfo _paymentInfo;
        /// <summary>
        /// Holds the result for the most recently typed key; EnterKeyTypingClose reads it and so
        /// relies on at least one key having been typed.
        /// </summary>
        private KeyValidationResult _keyValidationResult;
        /// <summary>
        /// Computed once per instance and used both as the form source of every PaymentInfo and as
        /// the value of the "fvc_mega_pack_from" payment parameter.
        /// </summary>
        private readonly string _megaPackPurchaseFormSource = MegaPackPurchaseFormSource.FromExit.ToAnalyticsString();

        public event Action Completed;

        public event Action OfferDeclined;

        public event Action OfferAccepted;

        public ExitOfferSellingState State => _stateMachine.CurrentState;

        public FvcPackThroughExitOfferSellingWizard(IPack sellingPack, IAnalytics analytics,
            ILicenseChecker licenseChecker, IExitOfferSaleStateMachine stateMachine,
            IExitOfferSaleUiService packSaleUiService, IKeyActivationStatisticsSender keyActivationStatisticsSender,
            IPaymentSystem payPalPaymentSystem,
            IPaymentSystem inAppFastSpringPaymentSystem, IPaymentSystem paddlePaymentSystem,
            IPaymentSystem inAppPaddlePaymentSystem,
            ICompatibilityChecker inAppCompatibilityChecker, IReactivateKeyService reactivateKeyService,
            IExitOfferEventsFactory exitOfferEventsFactory,
            IExtendablePaymentParametersBuilder paymentParametersBuilder,
            IInAppSuccessfulPaymentDetector inAppSuccessfulPaymentDetector,
            IAutoActivationService autoActivationService, ApplicationSettings applicationSettings,
            Func<bool> isNeedToShowPremiumSupportExitWindow)
        {
            _sellingPack = sellingPack;
            _analytics = analytics;
            _licenseChecker = licenseChecker;
            _stateMachine = stateMachine;
            _packSaleUiService = packSaleUiService;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _payPalPaymentSystem = payPalPaymentSystem;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _paddlePaymentSystem = paddlePaymentSystem;
            _inAppPaddlePaymentSystem = inAppPaddlePaymentSystem;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;

            // The wizard is passed for both view-model callbacks because it implements the offer,
            // close and key-entry handler interfaces itself.
            _packSaleUiService.InitializeViewModels(this,this);
            // Each state machine event maps to one private handler; the state machine alone
            // decides which handler runs next, and the handlers push it on by firing further
            // triggers.
            _stateMachine.OfferShow += ShowOffer;
            _stateMachine.EnterKeyShow += KeyEnter;
            _stateMachine.UrlPayPalOpening += UrlPayPalOpening;
            _stateMachine.UrlFastspringOpening += UrlFastspringOpening;
            _stateMachine.EnterReceivedKeyShow += EnterReceivedKey;
            _stateMachine.WaitingForKeyShow += WaitingForKey;
            _stateMachine.InAppClosed += InAppClosed;
            _stateMachine.EnterKeyTyping += KeyEnterTyping;
            _stateMachine.EnterKeyAccept += KeyEnterAccept;
            _stateMachine.SuccessDialog += ShowSuccessDialog;
            _stateMachine.EnterKeyInstalled += EnterKeyInstalled;
            // Relayed to this wizard's own events with null checks, so having no subscriber is
            // allowed.
            _stateMachine.Completed += () => Completed?.Invoke();
            _stateMachine.OfferDeclined += () => OfferDeclined?.Invoke();
            _stateMachine.EnterKeyTypingClose += EnterKeyTypingClose;
            _reactivateKeyService = reactivateKeyService;
            _exitOfferEventsFactory = exitOfferEventsFactory;
            _paymentParametersBuilder = paymentParametersBuilder;
            _inAppSuccessfulPaymentDetector = inAppSuccessfulPaymentDetector;
            _autoActivationService = autoActivationService;
            _applicationSettings = applicationSettings;
            _isNeedToShowPremiumSupportExitWindow = isNeedToShowPremiumSupportExitWindow;
        }

        /// <summary>
        /// The cast requires the injected UI service to also implement the spy interface; otherwise
        /// reading this property throws InvalidCastException.
        /// </summary>
        public IExitOfferSaleUiServiceSpy PackSaleUiService => (IExitOfferSaleUiServiceSpy)_packSaleUiService;

        /// <summary>
        /// Records the close before firing CloseClicked; where that leads depends on the current
        /// state.
        /// </summary>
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
        /// The analytics event depends on whether the state machine reports automatic activation:
        /// accepting from the received-key window logs a success-window click, while a typed key
        /// logs an insert-key event. Either way the same EnterKeyAccept trigger follows.
        /// </summary>
        public void HandleEnteredKeyAccept(string key)
        {
            if (_stateMachine.HasKeyBeenActivatedAutomatically())
            {
                _analytics.HandleEvent(new KeyActivationSuccessWindowClickEvent());
            }
            else
            {
                _analytics.HandleEvent(new InsertKeyWindowWithKeyEvent());
            }

            _stateMachine.Fire(ExitOfferStateMachineTrigger.EnterKeyAccept, key);
        }

        public void HandleGetKeyLink()
        {
            _stateMachine.Fire(ExitOfferStateMachineTrigger.EnterKeyGetKey);
        }

        /// <summary>
        /// Reactivation bypasses the state machine. On success it activates the pack, sends
        /// activation statistics if a sender was supplied, and closes the key window directly; on
        /// failure nothing happens.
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
        /// The premium-support check comes first and opens the offer whether or not the pack is
        /// installed. Otherwise the offer opens only for an uninstalled pack, and an installed pack
        /// leaves the state machine untouched.
        /// </summary>
        public void Start()
        {
            if (_isNeedToShowPremiumSupportExitWindow.Invoke())
            {
                _analytics.HandleEvent(_exitOfferEventsFactory.CreateKingLevelOpenedEvent());
                _stateMachine.Fire(ExitOfferStateMachineTrigger.OfferShow);
                return;
            }

            if (!_sellingPack.IsInstalled)
            {
                _analytics.HandleEvent(_exitOfferEventsFactory.CreateKingLevelOpenedEvent());
                _stateMachine.Fire(ExitOfferStateMachineTrigger.OfferShow);
            }
        }

        private void ShowOffer(object sender, EventArgs e)
        {
            // Sets the form-source payment parameter each time the offer is shown, so a payment
            // started from it carries the parameter.
            SetAdditionalParameterToPaymentAnalyticsData();
            _packSaleUiService.ShowOffer();
        }

        /// <summary>
        /// Detaches auto-activation handlers that InAppClosed may have attached, so a key arriving
        /// while the user types one manually fires no retrieval trigger. Removing a handler that
        /// was never attached is harmless for C# events.
        /// </summary>
        private void KeyEnter(object sender, EventArgs e)
        {
            _autoActivationService.KeyReceived -= OnAutoActivationServiceOnKeyReceived;
            _autoActivationService.KeyReceiveFailed -= OnAutoActivationServiceOnKeyReceiveFailed;
            _analytics.HandleEvent(new ShowInsertKeyWindowEvent());
            _packSaleUiService.ShowEnterKey();
        }

        /// <summary>
        /// Each click gets a new session id. The PaymentInfo is kept for later checks, and its
        /// session id also goes into the click analytics event before UrlOpened moves the state
        /// machine on.
        /// </summary>
        private void UrlPayPalOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            OfferAccepted?.Invoke();
            _paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer, _megaPackPurchaseFormSource);
            _payPalPaymentSystem.Pay(_paymentInfo);
            _analytics.HandleEvent(_exitOfferEventsFactory.CreateKingLevelPayPalUnlimitedClickEvent());
            _analytics.HandleEvent(new ClickPaymentButtonEvent("Exit Offer Mega Pack", "PP",
                offerAcceptedEventArgs.Offer.Type.ToString(), _paymentInfo.PaymentSessionId, _megaPackPurchaseFormSource));
            _stateMachine.Fire(ExitOfferStateMachineTrigger.UrlOpened);
        }

        private void UrlFastspringOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            OfferAccepted?.Invoke();
            _paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer, _megaPackPurchaseFormSource);
            // The analytics source label is "Upsale" while the premium-support window applies,
            // otherwise "Exit Offer Mega Pack".
            var source = _isNeedToShowPremiumSupportExitWindow.Invoke() ? "Upsale" : "Exit Offer Mega Pack";
            _analytics.HandleEvent(new ClickPaymentButtonEvent(source, "FS",
                offerAcceptedEventArgs.Offer.Type.ToString(), _paymentInfo.PaymentSessionId, _megaPackPurchaseFormSource));
            UrlFastspringOpeningInternal(_paymentInfo);
            _stateMachine.Fire(ExitOfferStateMachineTrigger.UrlOpened);
        }

        /// <summary>
        /// Subscribing before paying means a success the detector reports during payment already
        /// starts key retrieval; InAppClosed removes this handler.
        /// </summary>
        private void UrlFastspringOpeningInternal(PaymentInfo paymentInfo)
        {
            if (IsUnlimitedProduct())
            {
                _inAppSuccessfulPaymentDetector.SuccessfulPaymentDetectedEvent +=
                    OnInAppSuccessfulPaymentDetectorOnSuccessfulPaymentDetectedEvent;
            }

            // A payment system that reports a result uses it only in one case: with the Foundling
            // toggle on and the premium-support product, a true result marks premium support as
            // purchased and sets the form-source parameter. In every other case the result is
            // ignored.
            if (_inAppFastSpringPaymentSystem is IPaymentSystemWithResult paymentSystemWithResult)
            {
                paymentSystemWithResult.Pay(_paymentInfo, out var result);
                if (Configuration.IsEnabled<FoundlingBuildConfigToggle>() &&
                    paymentInfo.Offer.Product == Products.FoundlingsPremiumSupport)
                {
                    if (result)
                    {
                        _applicationSettings.IsPremiumSupportPurchased = true;
                        _paymentParametersBuilder.SetAdditionalParameter("fvc_mega_pack_from", _megaPackPurchaseFormSource);
                    }
                }
            }
            else
            {
                _inAppFastSpringPaymentSystem.Pay(paymentInfo);
            }

            _analytics.HandleEvent(_exitOfferEventsFactory.CreateKingLevelFastSpringUnlimitedClickEvent());
        }

        /// <summary>
        /// Five product lines count as unlimited. The check reads _paymentInfo rather than a
        /// parameter, so it needs a payment to have been started.
        /// </summary>
        private bool IsUnlimitedProduct()
        {
            return _paymentInfo.Offer.Product == Products.ProductLine8 ||
                    _paymentInfo.Offer.Product == Products.ProductLine24 ||
                    _paymentInfo.Offer.Product == Products.ProductLine25 ||
                    _paymentInfo.Offer.Product == Products.ProductLine26 ||
                    _paymentInfo.Offer.Product == Products.ProductLine11;
        }

        /// <summary>
        /// Logs the start of key activation and begins polling for a key using the session id of
        /// the current payment.
        /// </summary>
        private void OnInAppSuccessfulPaymentDetectorOnSuccessfulPaymentDetectedEvent()
        {
            _analytics.HandleEvent(new KeyActivationProcessStartedEvent());
            _autoActivationService.StartTryingToReceiveKey(_paymentInfo.PaymentSessionId);
        }

        /// <summary>
        /// Detaches the retrieval handlers before showing the received key, so a later retrieval
        /// event cannot fire another trigger from this window.
        /// </summary>
        private void EnterReceivedKey(object sender, EventArgs e)
        {
            _autoActivationService.KeyReceived -= OnAutoActivationServiceOnKeyReceived;
            _autoActivationService.KeyReceiveFailed -= OnAutoActivationServiceOnKeyReceiveFailed;
            _analytics.HandleEvent(new KeyActivationSuccessWindowShowEvent());
            _packSaleUiService.ShowReceivedKey(_autoActivationService.Key);
        }

        private void WaitingForKey(object sender, EventArgs e)
        {
            _analytics.HandleEvent(new KeyActivationLoadingWindowShowEvent());
            _packSaleUiService.ShowWaitingKey();
        }

        /// <summary>
        /// The detector handler is removed first so no new retrieval starts after the window
        /// closes. There are three outcomes: CloseClicked under premium support; the key or waiting
        /// path for a detected payment of an unlimited product; SuccessfulPaymentNotDetected for
        /// anything else.
        /// </summary>
        private void InAppClosed(object sender, EventArgs e)
        {
            _inAppSuccessfulPaymentDetector.SuccessfulPaymentDetectedEvent -=
                OnInAppSuccessfulPaymentDetectorOnSuccessfulPaymentDetectedEvent;
            if (_isNeedToShowPremiumSupportExitWindow.Invoke())
            {
                _stateMachine.Fire(ExitOfferStateMachineTrigger.CloseClicked);
                return;
            }

            if (IsUnlimitedProduct() && _inAppSuccessfulPaymentDetector.SuccessfulPaymentDetected)
            {
                // A key already fetched, for example by the detector-started polling, skips the
                // waiting window entirely.
                if (!string.IsNullOrEmpty(_autoActivationService.Key))
                {
                    _stateMachine.Fire(ExitOfferStateMachineTrigger.KeyRetrievedSuccessfully);
                }
                else
                {
                    // Handlers are attached before retrieval is started or limited, so either
                    // outcome fires a trigger. Only a stopped service is started with the current
                    // session id, and in both branches the attempt is capped at 20 seconds from
                    // now.
                    _autoActivationService.KeyReceived += OnAutoActivationServiceOnKeyReceived;
                    _autoActivationService.KeyReceiveFailed += OnAutoActivationServiceOnKeyReceiveFailed;
                    if (!_autoActivationService.IsRunning)
                    {
                        _autoActivationService.StartTryingToReceiveKey(_paymentInfo.PaymentSessionId);
                        _autoActivationService.StopTryingToReceiveKeyAfter(TimeSpan.FromSeconds(20));
                    }
                    else
                    {
                        _autoActivationService.StopTryingToReceiveKeyAfter(TimeSpan.FromSeconds(20));
                    }

                    // Moves to the waiting window while the retrieval outcome is still pending.
                    _stateMachine.Fire(ExitOfferStateMachineTrigger.KeyAutoActivationShow);
                }
            }
            else
            {
                _stateMachine.Fire(ExitOfferStateMachineTrigger.SuccessfulPaymentNotDetected);
            }
        }

        private void OnAutoActivationServiceOnKeyReceiveFailed()
        {
            _stateMachine.Fire(ExitOfferStateMachineTrigger.KeyRetrievalFailed);
        }

        /// <summary>
        /// The key argument is not used; EnterReceivedKey later reads the key from the service
        /// instead.
        /// </summary>
        private void OnAutoActivationServiceOnKeyReceived(string key)
        {
            _stateMachine.Fire(ExitOfferStateMachineTrigger.KeyRetrievedSuccessfully);
        }

        /// <summary>
        /// The result is stored for EnterKeyTypingClose and passed to both the reactivation service
        /// and the UI.
        /// </summary>
        private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
        {
            _keyValidationResult = _licenseChecker.CheckKey(e.Key,true);
            _reactivateKeyService.HandleKeyValidationResult(_keyValidationResult);
            _packSaleUiService.ApplyKeyValidationResult(_keyValidationResult);
        }

        /// <summary>
        /// The order is: activate, send statistics if a sender exists, fire SuccessDialogShow, then
        /// close the key window.
        /// </summary>
        private void KeyEnterAccept(object sender, KeyChangedEventArgs e)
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

        private void EnterKeyInstalled(object sender,KeyChangedEventArgs e)
        {
            _packSaleUiService.ShowEnterKeyInstalled(e.Key);
        }

        /// <summary>
        /// Uses the same parameter name that the premium-support card path sets.
        /// </summary>
        private void SetAdditionalParameterToPaymentAnalyticsData()
        {
            _paymentParametersBuilder.SetAdditionalParameter("fvc_mega_pack_from", _megaPackPurchaseFormSource);
        }

        /// <summary>
        /// Logs only when the last validated key could be accepted; closing with an unacceptable
        /// key records nothing.
        /// </summary>
        private void EnterKeyTypingClose(object sender, EventArgs e)
        {
            if (_keyValidationResult.CanAcceptKey)
            {
                _analytics.HandleEvent(new InsertKeyWindowWithKeyClosedEvent());
            }
        }
    }
}
