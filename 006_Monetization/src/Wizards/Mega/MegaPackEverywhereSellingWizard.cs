/*
 * Runs the mega pack purchase flow: the state machine raises events, and the handlers here show
 * UI, start payments, poll for automatically issued keys and activate keys. User actions arrive
 * through the explicitly implemented handler interfaces and are turned back into state machine
 * triggers, so most transitions go UI → trigger → state event → handler. Two fields carry state
 * between handlers: _paymentInfo holds the latest payment attempt, read later when in-app payment
 * succeeds or closes, and _keyValidationResult holds the last typed key's check, read when key
 * entry closes. Start must be called to enter the flow; Completed is re-raised from the state
 * machine's own Completed event.
 */
using System;
using Analytics.Events.FVC;
using Monetization.Packs;
using Monetization.Packs.ExitOffer;
using Monetization.Packs.Mega;
using Monetization.Payments;
using Monetization.ResultHandlers;
using Monetization.Services;
using Monetization.Services.InApp;
using Monetization.Services.KeyAutoActivation;
using Monetization.Services.ReactivateKey;
using Monetization.Services.AnalyticsSenders;
using Monetization.Wizards;
using Common.Tools;
using Common.Tools.License;
using Common.Features;
using Common.Experiments.Tools;
using Common;
using Common.Models;

namespace Monetization.Wizards.Mega
{
    public class MegaPackEverywhereSellingWizard : IMegaPackSellingWizard, IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler, IPackSellingWizardSpy, ISurveyHandler
    {
        public event Action Completed;

        private readonly IPack _megaPack;
        private readonly ILicenseChecker _licenseChecker;
        private readonly IMegaPackEverywhereStateMachine _stateMachine;
        private readonly IPackSaleUiService _packSaleUiService;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly Analytics.IAnalytics _analytics;
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        private readonly IPaymentSystem _paddlePaymentSystem;
        private readonly IPaymentSystem _inAppPaddlePaymentSystem;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly IReactivateKeyService _reactivateKeyService;
        /// <summary>
        /// One id per wizard instance, attached to pack-specific click and show events; distinct
        /// from the per-click PaymentSessionId in _paymentInfo.
        /// </summary>
        private readonly Guid _wizardSessionId = Guid.NewGuid();
        private readonly IBusinessFeature _giraffeDisplayCondition;
        private readonly IOfferAnalyticsSender _offerAnalyticsSender;
        private readonly IExtendablePaymentParametersBuilder _paymentParametersBuilder;
        /// <summary>
        /// Converted to its analytics string once here and reused in every event and payment
        /// record.
        /// </summary>
        private readonly string _purchaseFormSource;
        private readonly IDiscountOfferAnalyticsSender _discountOfferAnalyticsSender;
        private readonly IInAppSuccessfulPaymentDetector _inAppSuccessfulPaymentDetector;
        private readonly IAutoActivationService _autoActivationService;
        private readonly ApplicationSettings _applicationSettings;

        /// <summary>
        /// Null until a PayPal or card handler runs; the in-app success handler and InAppClosed
        /// dereference it, so they depend on a card click having come first.
        /// </summary>
        private PaymentInfo _paymentInfo;
        /// <summary>
        /// Cleared and reassigned on each typing event, so it always reflects the most recently
        /// typed key.
        /// </summary>
        private KeyValidationResult _keyValidationResult;

        /// <summary>
        /// A direct cast, so reading this throws InvalidCastException if the injected UI service
        /// does not implement the spy interface.
        /// </summary>
        public IPackSaleUiServiceSpy PackSaleUiService => (IPackSaleUiServiceSpy)_packSaleUiService;

        public MegaPackEverywhereSellingWizard(IPack megaPack,
            ILicenseChecker licenseChecker,
            IMegaPackEverywhereStateMachine stateMachine,
            IPackSaleUiService packSaleUiService,
            IKeyActivationStatisticsSender keyActivationStatisticsSender,
            Analytics.IAnalytics analytics,
            IPaymentSystem payPalPaymentSystem,
            IPaymentSystem fastSpringPaymentSystem,
            IPaymentSystem inAppFastSpringPaymentSystem,
            IPaymentSystem paddlePaymentSystem,
            IPaymentSystem inAppPaddlePaymentSystem,
            ICompatibilityChecker inAppCompatibilityChecker,
            IReactivateKeyService reactivateKeyService,
            IBusinessFeature giraffeDisplayCondition,
            IOfferAnalyticsSender offerAnalyticsSender,
            IExtendablePaymentParametersBuilder paymentParametersBuilder,
            MegaPackPurchaseFormSource purchaseFormSource,
            IDiscountOfferAnalyticsSender discountOfferAnalyticsSender,
            IInAppSuccessfulPaymentDetector inAppSuccessfulPaymentDetector,
            IAutoActivationService autoActivationService,
            ApplicationSettings applicationSettings)
        {
            _megaPack = megaPack;
            _licenseChecker = licenseChecker;
            _stateMachine = stateMachine;
            _packSaleUiService = packSaleUiService;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _analytics = analytics;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _paddlePaymentSystem = paddlePaymentSystem;
            _inAppPaddlePaymentSystem = inAppPaddlePaymentSystem;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;

            // Runs before _reactivateKeyService, _applicationSettings and the later fields are
            // assigned, so nothing it triggers may reach handlers that use those fields.
            _packSaleUiService.InitializeViewModels(this, this, this);

            // These subscriptions are made once per wizard, and no shown code removes them.
            _stateMachine.OfferShow += ShowOffer;
            _stateMachine.DiscountOfferShow += ShowDiscountOffer;
            _stateMachine.EnterKeyShow += KeyEnter;
            _stateMachine.EnterReceivedKeyShow += EnterReceivedKey;
            _stateMachine.WaitingForKeyShow += WaitingForKey;
            _stateMachine.InAppClosed += InAppClosed;
            _stateMachine.UrlPayPalOpening += UrlPayPalOpening;
            _stateMachine.UrlFastspringOpening += UrlFastspringOpeningForTrial;
            _stateMachine.EnterKeyTyping += KeyEnterTyping;
            _stateMachine.EnterKeyAccept += KeyEnterAccept;
            _stateMachine.SuccessDialog += ShowSuccessDialog;
            _stateMachine.EnterKeyInstalled += EnterKeyInstalled;
            _stateMachine.EnterKeyTypingClose += EnterKeyTypingClose;
            // The survey after the offer is shown once; after that, closing the discount offer ends the sale.
            _stateMachine.SurveyShow += (sender, e) =>
            {
                if (!_applicationSettings.IsSurveyAlreadyShown)
                {
                    SurveyShownHandler();
                    return;
                }

                // On repeat visits the survey is skipped: the key window closes and the flow
                // continues as if the survey had been handled.
                _packSaleUiService.CloseEnterKey();
                _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.ContinueSurveyHandling);
            };
            // Survey OK goes through the explicit interface method, which fires SurveyOkClicked;
            // close instead logs an analytics event and fires ContinueSurveyHandling.
            _packSaleUiService.SurveyOkClicked += ((ISurveyHandler)this).HandleOk;
            _packSaleUiService.SurveyCloseClicked += CloseSurveyClickedHandler;
            // The null-conditional invoke lets the state machine complete when nobody is
            // subscribed.
            _stateMachine.Completed += () => Completed?.Invoke();

            _reactivateKeyService = reactivateKeyService;
            _giraffeDisplayCondition = giraffeDisplayCondition;

            _offerAnalyticsSender = offerAnalyticsSender;
            _paymentParametersBuilder = paymentParametersBuilder;
            _purchaseFormSource = purchaseFormSource.ToAnalyticsString();

            _discountOfferAnalyticsSender = discountOfferAnalyticsSender;
            _inAppSuccessfulPaymentDetector = inAppSuccessfulPaymentDetector;
            _autoActivationService = autoActivationService;
            _applicationSettings = applicationSettings;
        }

        public MegaPackEverywhereSellingState State => _stateMachine.CurrentState;

        private void EnterKeyInstalled(object sender, KeyChangedEventArgs e)
        {
            _packSaleUiService.ShowEnterKeyInstalled(e.Key);
        }

        private void ShowSuccessDialog(object sender, EventArgs e)
        {
            _packSaleUiService.ShowSuccessDialog();
        }

        /// <summary>
        /// Activates the pack and records statistics before moving to the success dialog; the
        /// statistics sender may be null and is then skipped.
        /// </summary>
        private void KeyEnterAccept(object sender, KeyChangedEventArgs e)
        {
            _megaPack.Activate(e.Key);
            _keyActivationStatisticsSender?.SendKeyActivation(e.Key);
            _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.SuccessDialogShow);
            _packSaleUiService.CloseEnterKey();
        }

        private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
        {
            // Reset first so the result of the previous key is never applied to the new one.
            _keyValidationResult = null;

            // The code reads the field right after this call, so it relies on the action running
            // before ExecuteInDisabledKeyEnterContext returns.
            _packSaleUiService.ExecuteInDisabledKeyEnterContext(() =>
            {
                _keyValidationResult = _licenseChecker.CheckKey(e.Key, true);
            });

            // The reactivation service sees the validation result before the UI applies it.
            _reactivateKeyService.HandleKeyValidationResult(_keyValidationResult);

            _packSaleUiService.ApplyKeyValidationResult(_keyValidationResult);
        }

        private void UrlPayPalOpening(OfferAcceptedEventArgs offerAcceptedEventArgs, bool fromDiscount)
        {
            // Every click gets a new payment session id, replacing any earlier attempt; PayPal
            // then always advances with UrlOpened.
            _paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer, _purchaseFormSource);
            SendAnalyticsOnPaypalButtonClicked(offerAcceptedEventArgs, fromDiscount, _paymentInfo.PaymentSessionId);
            _payPalPaymentSystem.Pay(_paymentInfo);
            _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.UrlOpened);
        }

        private void UrlFastspringOpeningForTrial(OfferAcceptedEventArgs offerAcceptedEventArgs, bool fromDiscount)
        {
            _paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer, _purchaseFormSource);
            // Subscribed once on each card click, after removing an earlier click's subscription,
            // and removed in InAppClosed. The handler reads _paymentInfo, so it always uses the
            // most recent attempt.
            _inAppSuccessfulPaymentDetector.SuccessfulPaymentDetectedEvent -= OnInAppSuccessfulPaymentDetectorOnSuccessfulPaymentDetectedEvent;
            _inAppSuccessfulPaymentDetector.SuccessfulPaymentDetectedEvent += OnInAppSuccessfulPaymentDetectorOnSuccessfulPaymentDetectedEvent;
            SendAnalyticsOnFastspringButtonClicked(offerAcceptedEventArgs, fromDiscount, _paymentInfo.PaymentSessionId);
            // Starts true, so external FastSpring and in-app systems without a result always
            // continue with UrlOpened.
            bool paymentRequested = true;

            // In-app FastSpring is used only when the compatibility check passes; otherwise the
            // external FastSpring system takes the payment.
            if (_inAppCompatibilityChecker.IsCompatible())
            {
                if (_inAppFastSpringPaymentSystem is IPaymentSystemWithResult paymentSystemWithResult)
                {
                    paymentSystemWithResult.Pay(_paymentInfo, out paymentRequested);
                }
                else
                {
                    _inAppFastSpringPaymentSystem.Pay(_paymentInfo);
                }
            }
            else
            {
                _fastSpringPaymentSystem.Pay(_paymentInfo);
            }

            // Returns to the offer only when no payment was requested and the product is none of
            // the six listed; for example, an in-app refusal for Vpn10 still fires UrlOpened.
            if (!paymentRequested && offerAcceptedEventArgs.Offer.Product != Products.Vpn10 
                                  && offerAcceptedEventArgs.Offer.Product != Products.Vpn10AndPremiumPack
                                  && offerAcceptedEventArgs.Offer.Product != Products.Dl6AndVpn1
                                  && offerAcceptedEventArgs.Offer.Product != Products.Dl4AndVpn10
                                  && offerAcceptedEventArgs.Offer.Product != Products.Dl4AndVpn10AndPremiumPack
                                  && offerAcceptedEventArgs.Offer.Product != Products.Dl3AndVpn3AndPromoSiteLicense)
            {
                _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.OfferShow);
            }
            else
            {
                _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.UrlOpened);
            }
        }

        /// <summary>
        /// Starts polling with the session id of the current _paymentInfo, which is the latest card
        /// attempt.
        /// </summary>
        private void OnInAppSuccessfulPaymentDetectorOnSuccessfulPaymentDetectedEvent()
        {
            _analytics.HandleEvent(new KeyActivationProcessStartedEvent());
            _autoActivationService.StartTryingToReceiveKey(_paymentInfo.PaymentSessionId);
        }

        /// <summary>
        /// Dropping the auto-activation handlers stops a late key result from firing triggers while
        /// manual entry is shown; removing a handler that is not attached does nothing.
        /// </summary>
        private void KeyEnter(object sender, EventArgs e)
        {
            _autoActivationService.KeyReceived -= OnAutoActivationServiceOnKeyReceived;
            _autoActivationService.KeyReceiveFailed -= OnAutoActivationServiceOnKeyReceiveFailed;

            _analytics.HandleEvent(new ShowInsertKeyWindowEvent());
            _packSaleUiService.ShowEnterKey();
        }

        private void EnterReceivedKey(object sender, EventArgs e)
        {
            _autoActivationService.KeyReceived -= OnAutoActivationServiceOnKeyReceived;
            _autoActivationService.KeyReceiveFailed -= OnAutoActivationServiceOnKeyReceiveFailed;

            _analytics.HandleEvent(new KeyActivationSuccessWindowShowEvent());
            // Shows the key held by the auto-activation service, not one passed in by the event.
            _packSaleUiService.ShowReceivedKey(_autoActivationService.Key);
        }

        private  void WaitingForKey(object sender, EventArgs e)
        {
            _analytics.HandleEvent(new KeyActivationLoadingWindowShowEvent());
            _packSaleUiService.ShowWaitingKey();
        }

        /// <summary>
        /// Three outcomes: no detected payment fires SuccessfulPaymentNotDetected; a key already
        /// received fires KeyRetrievedSuccessfully at once; otherwise the wizard waits for the key
        /// and shows the auto-activation view.
        /// </summary>
        private void InAppClosed(object sender, EventArgs e)
        {
            // The detector handler is removed first, so a success detected after closing no longer
            // starts polling from here.
            _inAppSuccessfulPaymentDetector.SuccessfulPaymentDetectedEvent -= OnInAppSuccessfulPaymentDetectorOnSuccessfulPaymentDetectedEvent;
            if (_inAppSuccessfulPaymentDetector.SuccessfulPaymentDetected)
            {
                if (!string.IsNullOrEmpty(_autoActivationService.Key))
                {
                    _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.KeyRetrievedSuccessfully);
                    return;
                }

                _autoActivationService.KeyReceived += OnAutoActivationServiceOnKeyReceived;
                _autoActivationService.KeyReceiveFailed += OnAutoActivationServiceOnKeyReceiveFailed;
                // If polling was already started by the detector handler it is not restarted;
                // either way it is capped at 20 seconds from this point.
                if (!_autoActivationService.IsRunning)
                {
                    _autoActivationService.StartTryingToReceiveKey(_paymentInfo.PaymentSessionId);
                    _autoActivationService.StopTryingToReceiveKeyAfter(TimeSpan.FromSeconds(20));
                }
                else
                {
                    _autoActivationService.StopTryingToReceiveKeyAfter(TimeSpan.FromSeconds(20));
                }
                _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.KeyAutoActivationShow);
            }
            else
            {
                _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.SuccessfulPaymentNotDetected);
            }
        }

        private void OnAutoActivationServiceOnKeyReceiveFailed()
        {
            _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.KeyRetrievalFailed);
        }

        /// <summary>
        /// The key argument is ignored; EnterReceivedKey later reads the key from the service.
        /// </summary>
        private void OnAutoActivationServiceOnKeyReceived(string key)
        {
            _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.KeyRetrievedSuccessfully);
        }

        private void ShowOffer(object sender, EventArgs e)
        {           
            // The additional payment parameter is set on each offer show, before analytics and the
            // UI run.
            SetAdditionalParameterToPaymentAnalyticsData();
            SendShowOfferEvent(PackType.MegaPack.ToString());
            _packSaleUiService.ShowOffer();
        }

        private void SurveyShownHandler()
        {
            _analytics.HandleEvent(new ShowSurveyAfterOfferEvent());
            _packSaleUiService.ShowSurveyAfterOffer();
            // The flag is set after the survey is shown; the SurveyShow handler in the constructor
            // reads it to show the survey only once.
            _applicationSettings.IsSurveyAlreadyShown = true;
        }

        private void CloseSurveyClickedHandler()
        {
            _analytics.HandleEvent(new CloseSurveyButtonClickedEvent());
            _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.ContinueSurveyHandling);
        }

        private void ShowDiscountOffer(object sender, EventArgs e)
        {
            // When the discount feature does not apply, the wizard fires CloseClicked as if the
            // user had closed the discount offer.
            if (_giraffeDisplayCondition.IsApplicable())
            {
                SendShowDiscountOfferEvent(PackType.MegaPack.ToString());
                _packSaleUiService.ShowDiscountOffer();
            }
            else
            {
                HandleClose();
            }
        }

        private void EnterKeyTypingClose(object sender, EventArgs e)
        {
            // The close event is logged only when the last checked key could be accepted.
            if (_keyValidationResult.CanAcceptKey)
            {
                _analytics.HandleEvent(new InsertKeyWindowWithKeyClosedEvent());
            }
        }

        public void HandleClose()
        {
            _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.CloseClicked);
        }

        /// <summary>
        /// An installed pack skips the offer and opens the installed-key view with the current
        /// license key.
        /// </summary>
        public void Start()
        {
            if (_megaPack.IsInstalled)
            {
                _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.EnterKeyInstalledShow, _megaPack.GetLicense().Key);
            }
            else
            {
                _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.OfferShow);
            }
        }

        void IOfferResultHandler.HandleAlreadyHaveKey()
        {
            _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.OfferAlreadyHaveKeyClicked);
        }

        void IOfferResultHandler.HandlePayWithPayPal(IOffer offer)
        {
            _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.OfferPayPalButtonClicked, offer);
        }

        void IOfferResultHandler.HandlePayWithCard(IOffer offer)
        {
            _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.OfferFastSpringButtonClicked, offer);
        }

        /// <summary>
        /// Paying from the price uses the same trigger as the card button, so it takes the
        /// FastSpring path.
        /// </summary>
        void IMegaPackSellingWizard.HandlePayFromPrice(IOffer offer)
        {
            _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.OfferFastSpringButtonClicked, offer);
        }

        void ICloseHandler.HandleClose()
        {
            _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.CloseClicked);
        }

        void ISurveyHandler.HandleOk()
        {
            _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.SurveyOkClicked);
        }


        void IEnterKeyResultHandler.HandleKeyChanged(string key)
        {
            _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.EnterKeyTyping, key);
        }

        void IEnterKeyResultHandler.HandleEnteredKeyAccept(string key)
        {
            // The analytics event tells an automatically received key apart from a typed one; both
            // then fire the same accept trigger.
            if (_stateMachine.HasKeyBeenActivatedAutomatically())
            {
                _analytics.HandleEvent(new KeyActivationSuccessWindowClickEvent());
            }
            else
            {
                _analytics.HandleEvent(new InsertKeyWindowWithKeyEvent());
            }

            _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.EnterKeyAccept, key);
        }

        void IEnterKeyResultHandler.HandleGetKeyLink()
        {
            _stateMachine.Fire(MegaPackEverywhereStateMachineTrigger.EnterKeyGetKey);
        }

        /// <summary>
        /// Reactivation activates the pack and closes key entry directly, without firing a state
        /// machine trigger; if reactivation fails, nothing happens.
        /// </summary>
        public void HandleReactivateKeyLink(string key)
        {
            if (_reactivateKeyService.TryReactivateKey(key))
            {
                _megaPack.Activate(key);
                _keyActivationStatisticsSender?.SendKeyActivation(key);
                _packSaleUiService.CloseEnterKey();
            }
        }

        public void HandleGetFreeKeyLink(string key)
        {
            // Always throws, so any caller must not offer the free-key link for this wizard.
            throw new NotSupportedException();
        }

        private void SendShowOfferEvent(string packName)
        {
            _analytics.HandleEvent(new ShowPackOfferEvent("Mega Pack", false, _purchaseFormSource));
        }

        /// <summary>
        /// Each discount show sends three events: the generic offer show, the discount-specific
        /// show tied to the wizard session, and the discount sender's event.
        /// </summary>
        private void SendShowDiscountOfferEvent(string packName)
        {
            _analytics.HandleEvent(new ShowPackOfferEvent("Giraffe Mega Pack", false, _purchaseFormSource));
            _analytics.HandleEvent(new GiraffeGoldPackShowFormEvent(_wizardSessionId));
            _discountOfferAnalyticsSender.SendShowDiscountOfferEvent(packName);
        }

        private void SendAnalyticsOnPaypalButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs, bool fromDiscount, Guid paymentSessionId)
        {
            // There is no default case, so other offer types send only the generic click and
            // pay-selected events below.
            switch (offerAcceptedEventArgs.Offer.Type)
            {
                case OfferType.OneYearSubscription:
                    _analytics.HandleEvent(new MegaPackPayPalOneYearClickEvent(_wizardSessionId));
                    break;
                case OfferType.Unlimited:
                    _analytics.HandleEvent(new MegaPackPayPalUnlimitedClickEvent(_wizardSessionId));
                    break;
            }

            // Clicks on the discount offer are tracked under the discount name; the payment system
            // is tagged "PP".
            string trackName = fromDiscount ? "Giraffe Mega Pack" : "Mega Pack";
            _analytics.HandleEvent(new ClickPaymentButtonEvent(trackName, "PP", offerAcceptedEventArgs.Offer.Type.ToString(), paymentSessionId, _purchaseFormSource));

            _offerAnalyticsSender.SendPaySelectedEvent(offerAcceptedEventArgs.Offer, "paypal", _purchaseFormSource);
        }

        private void SendAnalyticsOnFastspringButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs, bool fromDiscount, Guid paymentSessionId)
        {
            switch (offerAcceptedEventArgs.Offer.Type)
            {
                case OfferType.OneYearSubscription:
                    _analytics.HandleEvent(new MegaPackFastSpringOneYearClickEvent(_wizardSessionId));
                    break;
                case OfferType.Unlimited:
                    _analytics.HandleEvent(new MegaPackFastSpringUnlimitedClickEvent(_wizardSessionId));
                    break;
            }

            string trackName = fromDiscount ? "Giraffe Mega Pack" : "Mega Pack";
            // Same event as the PayPal path, tagged "FS" for FastSpring, whether payment went
            // in-app or external.
            _analytics.HandleEvent(new ClickPaymentButtonEvent(trackName, "FS", offerAcceptedEventArgs.Offer.Type.ToString(), paymentSessionId, _purchaseFormSource));

            _offerAnalyticsSender.SendPaySelectedEvent(offerAcceptedEventArgs.Offer, "fastspring", _purchaseFormSource);
        }

        private void SetAdditionalParameterToPaymentAnalyticsData()
        {        
             _paymentParametersBuilder.SetAdditionalParameter("fvc_mega_pack_from", _purchaseFormSource);
        }
    }
}
