/*
 * Runs the FVC and FVD exit offer selling wizards end to end on fakes and checks the states,
 * navigation, payments, analytics and outcome events that each user action leads to. Each test
 * builds one wizard through Fvc or Fvd, which also creates the UI service whose container view
 * model the Offer and EnterKey properties read, so those properties only work after that call. The
 * wizard is started, commands are executed on the offer and key entry view models as a user would,
 * and the shared state machine, payment log and services log are inspected after each step.
 */
using System.Collections.Generic;
using System.Linq;
using Analytics;
using Analytics.Events.FVC;
using Analytics.Events.KingLevel;
using Common;
using Monetization.Packs;
using Monetization.Packs.ExitOffer;
using Monetization.Payments;
using Monetization.Services.KingLevel;
using Monetization.Services.KingLevel.Repositories;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.KingLevel;
using Monetization.ViewModels;
using Monetization.Wizards.ExitOffer;
using Stubs;
using Tests.Helpers;
using Xunit;
using Texts = Monetization.Resources.Monetization;

namespace Tests.Wizards
{
    /// <summary>
    /// The exit offer wizards from the wizard down: ExitOfferTextProvider, which the FVC factory
    /// creates, needs WPF's Application, so a host's texts stand in for it.
    /// </summary>
    public class ExitOfferWizardTests
    {
        /// <summary>
        /// Fixed texts for the offer view; of these, only OfferHeader is asserted.
        /// </summary>
        private class ExitOfferTexts : IExitOfferTextProvider
        {
            public string PurchaseHeader => "Get the Mega Pack";
            public string OfferHeader => "Wait!";
            public string OfferSubheaderPart1 => "Get it";
            public string OfferSubheaderPart2 => "with $10 off";
            public string OfferSubheaderPart3 => "today";
            public List<string> OfferFeatures => new List<string> { "Fast" };
            public string OfferFooterHeader => "Now only";
            public string PayPalButtonText => "PayPal";
            public string PayWithCardButtonText => "Card";
        }

        /// <summary>
        /// Shared log for every PaymentSystem fake, one "name product" entry per payment, so tests
        /// can see which system was used and in what order.
        /// </summary>
        private readonly List<string> _payments = new List<string>();
        private readonly Navigator _navigator = new Navigator();
        private readonly RecordingAnalytics _analytics = new RecordingAnalytics();
        private readonly SaleServices _services = new SaleServices();
        private readonly PaymentParameters _parameters = new PaymentParameters();
        /// <summary>
        /// Given to the wizard both as the Mega Pack's license server and as its license checker;
        /// in the PayPal test the key check ends with the illegal-key message.
        /// </summary>
        private readonly RefusingLicenseChecker _licenseServer = new RefusingLicenseChecker();
        private readonly PaymentSystem _payPal;
        private readonly PaymentSystem _inAppFastSpring;
        private readonly PaymentSystem _fastSpring;
        /// <summary>
        /// Shared with the wizard so tests can read CurrentState, which they do right after each
        /// command with no waiting.
        /// </summary>
        private readonly ExitOfferSaleStateMachine _stateMachine = new ExitOfferSaleStateMachine(new SyncExecutor());
        /// <summary>
        /// Set by UiService to the service the latest wizard uses; Container reads it.
        /// </summary>
        private IExitOfferSaleUiServiceSpy _uiService;
        /// <summary>
        /// The FVC wizard reads this through a lambda when it invokes it, so setting the flag
        /// before Start is enough.
        /// </summary>
        private bool _premiumSupport;
        /// <summary>
        /// Outcome events in the order they were raised, filled by Watch.
        /// </summary>
        private readonly List<string> _outcomes = new List<string>();

        /// <summary>
        /// Each fake is named for its entries in _payments; the FVC wizard also gets two paddle
        /// fakes, created inline, that write to the same log.
        /// </summary>
        public ExitOfferWizardTests()
        {
            _payPal = new PaymentSystem("paypal", _payments);
            _inAppFastSpring = new PaymentSystem("in-app fastspring", _payments);
            _fastSpring = new PaymentSystem("fastspring", _payments);
        }

        /// <summary>
        /// Offers a single product at 24.95 with a discount of 10; the product varies by test so
        /// the wizards' product-specific paths can be reached.
        /// </summary>
        private ExitOfferSaleUiService UiService(Products product)
        {
            var offer = new Offer(24.95m, product, PackType.MegaPack, OfferType.OneTimeOfferRegularPriceUnlimited, Currency.Usd, discountAmount: 10);
            var service = new ExitOfferSaleUiService(new ExitOfferViewModelsFactory(new KeyValidationTextProvider("Thank you!"),
                new ExitOfferTexts(), new[] { offer }), _navigator, _navigator);
            _uiService = service;
            return service;
        }

        /// <summary>
        /// _services fills several constructor roles with one object, so its Log, key delivery and
        /// flags are shared across those roles. The default product is the Mega Pack exit offer
        /// gift card.
        /// </summary>
        private IPackThroughExitOfferSellingWizard Fvc(Products product = Products.MegaPackLifetimeGiftCard) =>
            Watch(new FvcPackThroughExitOfferSellingWizard(new MegaPack(new LicenseStorage(), _licenseServer), _analytics, _licenseServer,
                _stateMachine, UiService(product), _services, _payPal, _inAppFastSpring, new PaymentSystem("paddle", _payments),
                new PaymentSystem("in-app paddle", _payments), _services, _services, new ExitOfferEventsFactory(App.Fvc), _parameters,
                _services, _services, new ApplicationSettings(), () => _premiumSupport));

        /// <summary>
        /// application is passed straight to the FVD wizard; the two FVD tests show it deciding
        /// whether PayPal clicks are reported.
        /// </summary>
        private IPackThroughExitOfferSellingWizard Fvd(string application) =>
            Watch(new FvdPackThroughExitOfferSellingWizard(new MegaPack(new LicenseStorage(), _licenseServer), _analytics, _licenseServer,
                _stateMachine, UiService(Products.FvdPremiumPackUnlimited), _services, _payPal, _fastSpring, _inAppFastSpring, _services,
                _services, _services, new ExitOfferEventsFactory(App.Fvd), application));

        /// <summary>
        /// Subscribes to the three outcome events before the wizard starts, so none of them is
        /// missed.
        /// </summary>
        private IPackThroughExitOfferSellingWizard Watch(IPackThroughExitOfferSellingWizard wizard)
        {
            wizard.OfferAccepted += () => _outcomes.Add("accepted");
            wizard.OfferDeclined += () => _outcomes.Add("declined");
            wizard.Completed += () => _outcomes.Add("completed");
            return wizard;
        }

        /// <summary>
        /// Valid only after Fvc or Fvd has set _uiService; the casts assume the concrete view
        /// models the factory builds.
        /// </summary>
        private IExitOfferStateViewModel Container => _uiService.ContainerViewModel;
        private ExitOfferViewModel Offer => (ExitOfferViewModel)Container.OfferViewModel;
        private EnterKeyViewModel EnterKey => (EnterKeyViewModel)Container.EnterKeyViewModel;

        [Fact]
        public void FvcSaleByPayPalOpensKeyEntryAndChecksTheKey()
        {
            // Start must report ExitOfferOpened first, set the exit source parameter and navigate
            // once to the container.
            Fvc().Start();

            Assert.IsType<ExitOfferOpened>(_analytics.Events[0]);
            Assert.Equal(ExitOfferSellingState.Offer, _stateMachine.CurrentState);
            Assert.True(Offer.IsVisible);
            Assert.Equal("Wait!", Offer.OfferHeader);
            Assert.Equal("exit", _parameters.Parameters["fvc_mega_pack_from"]);
            Assert.Equal(new[] { "navigate ExitOfferStateViewModel" }, _navigator.Calls);

            // A PayPal payment moves straight to key entry, and its click event carries the
            // payment's session id as ParamId.
            Offer.PayPalCommand.Execute(null);

            var payment = Assert.Single(_payPal.Payments);
            Assert.Equal(Products.MegaPackLifetimeGiftCard, payment.Offer.Product);
            Assert.Equal("exit", payment.PurchaseFormSource);
            Assert.Single(_analytics.Events.OfType<ExitOfferPayPalUnlimitedClickEvent>());
            var click = _analytics.Events.OfType<ClickPaymentButtonEvent>().Single();
            Assert.Equal("Exit Offer Mega Pack", click.PackName);
            Assert.Equal(payment.PaymentSessionId, click.ParamId);
            Assert.Equal(ExitOfferSellingState.EnterKey, _stateMachine.CurrentState);
            Assert.True(EnterKey.IsVisible);

            // Setting Key alone triggers the check, which the services fake logs, and the refusing
            // license server turns it into the illegal-key message.
            EnterKey.Key = "MEGA-1234";
            Assert.Equal(Texts.IllegalKeyMessage, EnterKey.Message);
            Assert.Equal("checked MEGA-1234", _services.Log.Last());

            ((ExitOfferStateViewModel)Container).CloseCommand.Execute(null);
            // Closing the container after a payment counts as accepted and then completed, and
            // raises no key-window-closed event.
            Assert.Equal(new[] { "accepted", "completed" }, _outcomes);
            Assert.DoesNotContain(_analytics.Events, e => e is InsertKeyWindowWithKeyClosedEvent);
        }

        [Fact]
        public void FvcCardPaymentOfAnUnlimitedProductFetchesTheKey()
        {
            // WhilePaying runs inside the payment call, so the payment is detected before
            // PayWithCardCommand returns.
            _inAppFastSpring.WhilePaying = () => _services.DetectPayment();
            Fvc(Products.ProductLine8).Start();
            Offer.PayWithCardCommand.Execute(null);

            Assert.Equal(new[] { "in-app fastspring ProductLine8" }, _payments);
            Assert.Single(_analytics.Events.OfType<KeyActivationProcessStartedEvent>());
            Assert.Single(_analytics.Events.OfType<ExitOfferFastSpringUnlimitedClickEvent>());
            Assert.Equal(ExitOfferSellingState.WaitingForKey, _stateMachine.CurrentState);
            Assert.True(Container.WaitingKeyViewModel.IsVisible);

            // Delivering the key moves to EnterReceivedKey, flags automatic activation and fills
            // the key field.
            _services.ReceiveKey("MEGA-RECEIVED");
            Assert.Equal(ExitOfferSellingState.EnterReceivedKey, _stateMachine.CurrentState);
            Assert.True(_stateMachine.HasKeyBeenActivatedAutomatically());
            Assert.Equal("MEGA-RECEIVED", EnterKey.Key);
        }

        [Fact]
        public void FvcCardPaymentOfOtherProductsReturnsToTheOffer()
        {
            // A payment detected with key "MEGA-1" for the gift card product returns the wizard to
            // the offer and starts no key activation, unlike the ProductLine8 case above.
            _inAppFastSpring.WhilePaying = () => _services.DetectPayment("MEGA-1");
            Fvc().Start();
            Offer.PayWithCardCommand.Execute(null);

            Assert.Equal(ExitOfferSellingState.Offer, _stateMachine.CurrentState);
            Assert.Empty(_analytics.Events.OfType<KeyActivationProcessStartedEvent>());
            Assert.Equal("Exit Offer Mega Pack", _analytics.Events.OfType<ClickPaymentButtonEvent>().Single().PackName);
        }

        [Fact]
        public void FvcClosingTheOfferDeclinesIt()
        {
            Fvc().Start();
            // Closing the offer itself ends the sale, with ExitOfferClosed as the last event and
            // then declined and completed.
            Offer.CloseCommand.Execute(null);

            Assert.IsType<ExitOfferClosed>(_analytics.Events.Last());
            Assert.Equal(new[] { "declined", "completed" }, _outcomes);
            Assert.Equal(ExitOfferSellingState.Completed, _stateMachine.CurrentState);
        }

        [Fact]
        public void PremiumSupportIsOfferedAndClosingItsPaymentEndsTheSale()
        {
            // Set before Start; the click is then reported under "Upsale", and the card payment
            // ends the sale as accepted and completed.
            _premiumSupport = true;
            Fvc(Products.PremiumSupportPackWithLifetimePremiumSupport).Start();
            Offer.PayWithCardCommand.Execute(null);

            Assert.Equal("Upsale", _analytics.Events.OfType<ClickPaymentButtonEvent>().Single().PackName);
            Assert.Equal(new[] { "accepted", "completed" }, _outcomes);
        }

        [Fact]
        public void FvcReactivationClosesKeyEntryOnlyWhenItWorks()
        {
            Fvc().Start();
            // A failed reactivation leaves navigation as it was, with only the call from Start;
            // once Reactivates is set, the same key is activated and the container is closed.
            Offer.AlreadyHaveKeyCommand.Execute(null);
            EnterKey.Key = "MEGA-ELSEWHERE";
            EnterKey.ReactivateKeyCommand.Execute(null);
            Assert.Single(_navigator.Calls);

            _services.Reactivates = true;
            EnterKey.ReactivateKeyCommand.Execute(null);
            Assert.Equal("activated MEGA-ELSEWHERE", _services.Log.Last());
            Assert.Equal("close ExitOfferStateViewModel", _navigator.Calls.Last());

            // GetKeyCommand leads back from key entry to the offer.
            EnterKey.GetKeyCommand.Execute(null);
            Assert.Equal(ExitOfferSellingState.Offer, _stateMachine.CurrentState);
        }

        [Fact]
        public void FvdSaleTypesTheKeyAfterEitherPayment()
        {
            // Cast to reach HandleEnteredKeyAccept on the concrete FVD wizard.
            var wizard = (FvdPackThroughExitOfferSellingWizard)Fvd("FVD");
            wizard.Start();
            Offer.PayPalCommand.Execute(null);

            // With application "FVD" no ClickPaymentButtonEvent is raised, and the PayPal payment
            // gets no purchase form source.
            Assert.Empty(_analytics.Events.OfType<ClickPaymentButtonEvent>());
            Assert.Equal(ExitOfferSellingState.EnterKey, _stateMachine.CurrentState);
            Assert.Null(_payPal.Payments[0].PurchaseFormSource);

            EnterKey.GetKeyCommand.Execute(null);
            // With Compatible false the card payment goes to the plain fastspring system rather
            // than the in-app one, and it still leads to key entry.
            _services.Compatible = false;
            Offer.PayWithCardCommand.Execute(null);

            Assert.Equal(new[] { "paypal FvdPremiumPackUnlimited", "fastspring FvdPremiumPackUnlimited" }, _payments);
            Assert.Equal(ExitOfferSellingState.EnterKey, _stateMachine.CurrentState);
            Assert.Single(_analytics.Events.OfType<ExitOfferFastSpringUnlimitedClickEvent>());

            // Accepting an entered key completes the sale and opens a dialog.
            wizard.HandleEnteredKeyAccept("GOLD-1");
            Assert.Equal(ExitOfferSellingState.Completed, _stateMachine.CurrentState);
            Assert.Contains("dialog", _navigator.Calls);
        }

        [Fact]
        public void FvdReportsPayPalClicksForFvcOnlyAndPaysInAppWhenCompatible()
        {
            // With application "FVC" the PayPal click is reported under the Gold Pack name, and
            // with Compatible at its default the card payment goes to the in-app FastSpring
            // system.
            Fvd("FVC").Start();
            Offer.PayPalCommand.Execute(null);
            EnterKey.GetKeyCommand.Execute(null);
            Offer.PayWithCardCommand.Execute(null);

            Assert.Equal("Exit Offer Gold Pack", _analytics.Events.OfType<ClickPaymentButtonEvent>().Single().PackName);
            Assert.Equal("in-app fastspring FvdPremiumPackUnlimited", _payments.Last());
        }
    }
}
