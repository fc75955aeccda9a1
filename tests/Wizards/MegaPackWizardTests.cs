/*
 * Drives the mega pack selling wizard and its state machine through xUnit scenarios built on
 * recording stubs. The first class wires one wizard over shared fakes in its constructor. Tests
 * set stub flags before Start, then act through view-model commands. They assert on the wizard
 * state, the shared payment list, analytics events, the services log and the navigator calls. The
 * second class fires triggers straight at the state machine and records its events as strings. It
 * checks the order in which events are raised, and that triggers a state does not accept leave it
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Analytics.Events.FVC;
using Common;
using Monetization.Packs;
using Monetization.Packs.Mega;
using Monetization.Payments;
using Monetization.Services.DesignProviders;
using Monetization.Services.Giraffe;
using Monetization.Services.TextProviders;
using Monetization.ViewModels;
using Monetization.Wizards;
using Monetization.Wizards.Mega;
using SplitTesting.Tests;
using Stubs;
using Tests.Helpers;
using Xunit;
using Texts = Monetization.Resources.Monetization;

namespace Tests.Wizards
{
    /// <summary>
    /// xUnit builds a new instance for each test method, so these fields start fresh in every
    /// scenario. A flag changed inside one test affects only that test's wizard.
    /// </summary>
    public class MegaPackWizardTests
    {
        /// <summary>
        /// Every PaymentSystem stub below gets this same list. It therefore shows the order of
        /// payment attempts across all systems, with entries such as "in-app fastspring
        /// MegaPackDisneyPromo50", as the asserts expect.
        /// </summary>
        private readonly List<string> _payments = new List<string>();
        private readonly Navigator _navigator = new Navigator();
        private readonly RecordingAnalytics _analytics = new RecordingAnalytics();
        /// <summary>
        /// One SaleServices object fills many constructor slots. Its Log gathers entries from
        /// several roles in one ordered list, such as "pay selected ...", "checked ..." and
        /// "fetching key". Its flags Compatible and Reactivates steer several paths at once.
        /// </summary>
        private readonly SaleServices _services = new SaleServices();
        private readonly PaymentParameters _parameters = new PaymentParameters();
        private readonly ApplicationSettings _settings = new ApplicationSettings();
        private readonly PaymentSystem _payPal;
        private readonly PaymentSystem _inAppFastSpring;
        private readonly PaymentSystem _fastSpring;
        /// <summary>
        /// Read through the lambda handed to FvcGiraffeDisplayCondition, so setting it after
        /// construction but before Start still decides whether the discount offer appears.
        /// </summary>
        private bool _giraffeApplies = true;
        private readonly IMegaPackSellingWizard _wizard;
        /// <summary>
        /// Set only by the Completed handler; tests read it to know the wizard finished.
        /// </summary>
        private bool _completed;

        public MegaPackWizardTests()
        {
            // Puts a split-test group into static state before the wizard is built, so the choice
            // is in place when the factory reads it.
            SplitTestsState.UseOfferwallGroup(OfferwallOnSecondConversionSplitTest.Groups.Disabled);
            _payPal = new PaymentSystem("paypal", _payments);
            _inAppFastSpring = new PaymentSystem("in-app fastspring", _payments);
            _fastSpring = new PaymentSystem("fastspring", _payments);
            // The same refusing checker goes to the MegaPack and to the factory as a separate
            // argument, so every key check in these tests is refused.
            var licenseServer = new RefusingLicenseChecker();
            // The shared navigator and services fill several positional parameters. A new
            // dependency must be inserted at the matching position, or a stub lands in the wrong
            // role.
            var factory = new MegaPackEverywhereSellingWizardFactory(new MegaPack(new LicenseStorage(), licenseServer), _navigator,
                new Prices(), new CurrencyProvider(), new KeyValidationTextProvider("Thank you!"), licenseServer, _navigator, new SyncExecutor(),
                _services, _analytics, _payPal, _fastSpring, _inAppFastSpring, new PaymentSystem("paddle", _payments),
                new PaymentSystem("in-app paddle", _payments), _services, _services, new FvcGiraffeDisplayCondition(() => _giraffeApplies),
                new PackOffersFactory(new CurrencyProvider()), new MegaPackEverywhereOfferDesignProvider(), _services, _parameters, _services,
                _services, _services, _settings);
            // FromHelpMenu is the source of the "help_menu" value that the first test expects in
            // the payment parameters, in the analytics locations and in the payment's
            // PurchaseFormSource.
            _wizard = factory.CreateInstance(MegaPackPurchaseFormSource.FromHelpMenu);
            _wizard.Completed += () => _completed = true;
        }

        /// <summary>
        /// These accessors cast to the spy interface and to concrete view models. If the factory
        /// hands back other types, the cast throws InvalidCastException and the test fails at that
        /// point.
        /// </summary>
        private PackStateViewModel Container => ((IPackSellingWizardSpy)_wizard).PackSaleUiService.ContainerViewModel;
        private PackOffersViewModel Offers => (PackOffersViewModel)Container.OfferViewModel;
        private EnterKeyViewModel EnterKey => (EnterKeyViewModel)Container.EnterKeyViewModel;
        /// <summary>
        /// Read again on each access, so every assert sees the state reached after the latest
        /// command.
        /// </summary>
        private MegaPackEverywhereSellingState State => ((IPackSellingWizardSpy)_wizard).State;

        [Fact]
        public void SaleByPayPalOpensKeyEntryAndChecksTheTypedKey()
        {
            _wizard.Start();

            // Start lands in Offer and shows three offers in the order trial, monthly, lifetime.
            // Index 2, used below, is therefore the lifetime offer.
            Assert.Equal(MegaPackEverywhereSellingState.Offer, State);
            Assert.True(Offers.IsVisible);
            Assert.Equal(new[] { Products.MegaPack7DaysTrialEverywhere, Products.MegaPack1MonthSubscriptionEverywhere, Products.MegaPackLifetimeEverywhere },
                Offers.Offers.Select(offer => offer.Offer.Product).ToArray());
            Assert.Equal("$39.95", Offers.Offers[2].PriceTitle);
            Assert.Equal("$79.95", Offers.Offers[2].StrikeoutPrice);
            Assert.Equal("help_menu", _parameters.Parameters["fvc_mega_pack_from"]);
            // Events[0] requires the offer-shown event to be the first analytics event raised by
            // Start.
            var shown = Assert.IsType<ShowPackOfferEvent>(_analytics.Events[0]);
            Assert.Equal("Mega Pack", shown.PackName);
            Assert.Equal("help_menu", shown.Location);

            // Selecting index 2 before the command makes the lifetime product the one paid for.
            // The click event's ParamId must equal the payment's session id.
            Offers.SelectedOffer = Offers.Offers[2];
            Offers.PayPalCommand.Execute(null);

            var payment = Assert.Single(_payPal.Payments);
            Assert.Equal(Products.MegaPackLifetimeEverywhere, payment.Offer.Product);
            Assert.Equal("help_menu", payment.PurchaseFormSource);
            var click = _analytics.Events.OfType<ClickPaymentButtonEvent>().Single();
            Assert.Equal("Mega Pack", click.PackName);
            Assert.Equal("PP", click.PaymentSystem);
            Assert.Equal(payment.PaymentSessionId, click.ParamId);
            Assert.Contains("pay selected paypal help_menu", _services.Log);
            // After the PayPal payment the wizard moves to EnterKey, and the insert-key window
            // event must be the latest analytics event.
            Assert.Equal(MegaPackEverywhereSellingState.EnterKey, State);
            Assert.True(EnterKey.IsVisible);
            Assert.IsType<ShowInsertKeyWindowEvent>(_analytics.Events.Last());

            // Setting Key alone starts a check, logged as "checked MEGA-1234". Because the checker
            // refuses, the illegal-key message appears and accepting stays disabled.
            EnterKey.Key = "MEGA-1234";

            Assert.Equal(MegaPackEverywhereSellingState.EnterKeyTyping, State);
            Assert.Equal("checked MEGA-1234", _services.Log.Last());
            Assert.Equal(Texts.IllegalKeyMessage, EnterKey.Message);
            Assert.False(EnterKey.CanAcceptKey);

            // Closing while typing completes the wizard without the key-window-closed event. The
            // navigator saw only the single navigate and no close.
            Container.CloseCommand.Execute(null);

            Assert.True(_completed);
            Assert.DoesNotContain(_analytics.Events, e => e is InsertKeyWindowWithKeyClosedEvent);
            Assert.Equal(new[] { "navigate PackStateViewModel" }, _navigator.Calls);
        }

        [Fact]
        public void ClosingTheOfferShowsTheDiscountOfferThenTheSurveyWhoseOkEndsTheSale()
        {
            _wizard.Start();
            // A first close on the offer leads to the discount offer, because _giraffeApplies
            // starts true.
            Container.CloseCommand.Execute(null);

            Assert.Equal(MegaPackEverywhereSellingState.DiscountOffer, State);
            var discount = (DiscountOfferViewModel)Container.DiscountOfferViewModel;
            Assert.True(discount.IsVisible);
            Assert.Equal(Products.MegaPackDisneyPromo50, discount.Offer.Product);
            Assert.Equal("$19.95", discount.PriceTitle);
            Assert.Equal(string.Format(Texts.DiscountForThisPack, 50), discount.PackOffer);
            // Once the discount offer is shown, the pack name reported to analytics changes to
            // "Giraffe Mega Pack".
            Assert.Equal("Giraffe Mega Pack", _analytics.Events.OfType<ShowPackOfferEvent>().Last().PackName);
            Assert.Single(_analytics.Events.OfType<GiraffeGoldPackShowFormEvent>());
            Assert.Contains("discount shown MegaPack", _services.Log);

            // Closing the discount moves on to the survey. Showing the survey sets
            // IsSurveyAlreadyShown, the flag that the skip test sets beforehand.
            discount.CloseCommand.Execute(null);

            Assert.Equal(MegaPackEverywhereSellingState.SurveyAfterOffer, State);
            Assert.True(Container.SurveyViewModel.IsVisible);
            Assert.Equal(Texts.SurveyAfterOfferVariant1, Container.SurveyViewModel.Variants[0]);
            Assert.True(_settings.IsSurveyAlreadyShown);
            Assert.IsType<ShowSurveyAfterOfferEvent>(_analytics.Events.Last());
            // The index is zero based, so index 2 is reported as "Variant3".
            Container.SurveyViewModel.SelectedVariantIndex = 2;
            Container.SurveyViewModel.OkCommand.Execute(null);

            Assert.Equal("Variant3", _analytics.Events.OfType<OkSurveyButtonClickedEvent>().Single().SelectedVariant);
            Assert.Equal(MegaPackEverywhereSellingState.Completed, State);
            Assert.True(_completed);
            Assert.Equal("close PackStateViewModel", _navigator.Calls.Last());
        }

        [Fact]
        public void WithoutTheDiscountOfferTheSurveyFollowsAndItsCloseEndsTheSale()
        {
            // Set before Start, so closing the offer goes straight to the survey, and the survey's
            // close ends the sale.
            _giraffeApplies = false;
            _wizard.Start();
            Container.CloseCommand.Execute(null);
            Container.SurveyViewModel.CloseCommand.Execute(null);

            Assert.True(_completed);
            Assert.False(Container.DiscountOfferViewModel.IsVisible);
            Assert.Single(_analytics.Events.OfType<CloseSurveyButtonClickedEvent>());
        }

        [Fact]
        public void SurveyShownBeforeIsSkipped()
        {
            // With the survey marked as shown, the first close opens the discount offer and the
            // second completes the wizard with no survey.
            _settings.IsSurveyAlreadyShown = true;
            _wizard.Start();
            Container.CloseCommand.Execute(null);
            Container.CloseCommand.Execute(null);

            Assert.True(_completed);
            Assert.False(Container.SurveyViewModel.IsVisible);
            Assert.Empty(_analytics.Events.OfType<ShowSurveyAfterOfferEvent>());
            Assert.Equal("close PackStateViewModel", _navigator.Calls.Last());
        }

        [Fact]
        public void PaidCardOrderWithItsKeyGoesToTheReceivedKey()
        {
            // WhilePaying runs during the in-app payment. A detected payment that carries a key
            // makes the wizard check that key, fill it in and go to EnterReceivedKey.
            _inAppFastSpring.WhilePaying = () => _services.DetectPayment("MEGA-RECEIVED");
            _wizard.Start();
            Container.CloseCommand.Execute(null);
            ((DiscountOfferViewModel)Container.DiscountOfferViewModel).PayWithCardCommand.Execute(null);

            // Paying by card from the discount offer uses the in-app system with the discount
            // product, and exactly one attempt is recorded.
            Assert.Equal(new[] { "in-app fastspring MegaPackDisneyPromo50" }, _payments);
            Assert.Equal("Giraffe Mega Pack", _analytics.Events.OfType<ClickPaymentButtonEvent>().Single().PackName);
            Assert.Equal(MegaPackEverywhereSellingState.EnterReceivedKey, State);
            Assert.Equal("MEGA-RECEIVED", EnterKey.Key);
            Assert.IsType<KeyActivationSuccessWindowShowEvent>(_analytics.Events.OfType<KeyActivationSuccessWindowShowEvent>().Single());
            Assert.Contains("checked MEGA-RECEIVED", _services.Log);
            Assert.Contains("fetching key", _services.Log);
        }

        [Fact]
        public void PaidCardOrderWithoutItsKeyWaitsForIt()
        {
            // A detected payment with no key leaves the wizard in WaitingForKey, and the log shows
            // the fetch limit.
            _inAppFastSpring.WhilePaying = () => _services.DetectPayment();
            _wizard.Start();
            Offers.PayWithCardCommand.Execute(null);

            Assert.Equal(MegaPackEverywhereSellingState.WaitingForKey, State);
            Assert.True(Container.WaitingKeyViewModel.IsVisible);
            Assert.Contains("fetching stops after 20s", _services.Log);

            // A key that arrives later moves the wizard on to EnterReceivedKey with that key
            // filled in.
            _services.ReceiveKey("MEGA-LATE");
            Assert.Equal(MegaPackEverywhereSellingState.EnterReceivedKey, State);
            Assert.Equal("MEGA-LATE", EnterKey.Key);
        }

        [Fact]
        public void KeyThatCannotBeFetchedIsTyped()
        {
            _inAppFastSpring.WhilePaying = () => _services.DetectPayment();
            _wizard.Start();
            Offers.PayWithCardCommand.Execute(null);
            // When fetching fails, the wizard falls back to manual key entry.
            _services.FailToReceiveKey();

            Assert.Equal(MegaPackEverywhereSellingState.EnterKey, State);
            Assert.True(EnterKey.IsVisible);
        }

        [Fact]
        public void CardPaymentWithoutAPaidOrderReturnsToTheOffer()
        {
            // Without WhilePaying no paid order is detected, so the wizard goes back to Offer and
            // clears its busy flag.
            _wizard.Start();
            Offers.PayWithCardCommand.Execute(null);
            Assert.Equal(MegaPackEverywhereSellingState.Offer, State);
            Assert.False(Offers.IsBusy);

            // With Compatible false, the card button pays through plain fastspring instead of
            // in-app. With no offer selected, both attempts use the first offer, the trial.
            _services.Compatible = false;
            Offers.PayWithCardCommand.Execute(null);
            Assert.Equal(MegaPackEverywhereSellingState.Offer, State);
            Assert.Equal(new[] { "in-app fastspring MegaPack7DaysTrialEverywhere", "fastspring MegaPack7DaysTrialEverywhere" }, _payments);
        }

        [Fact]
        public void InAppCheckoutNotRequestedShowsTheOfferAgain()
        {
            // When in-app checkout is not requested, the offer is shown again, which gives a
            // second offer-shown event.
            _inAppFastSpring.PaymentRequested = false;
            _wizard.Start();
            Offers.PayWithCardCommand.Execute(null);

            Assert.Equal(MegaPackEverywhereSellingState.Offer, State);
            Assert.Equal(2, _analytics.Events.OfType<ShowPackOfferEvent>().Count());
        }

        [Fact]
        public void AlreadyHaveKeyOpensKeyEntryAndGetKeyReturnsToTheOffer()
        {
            _wizard.Start();
            // AlreadyHaveKey opens key entry, and GetKey on that screen goes back to the offer.
            Offers.AlreadyHaveKeyCommand.Execute(null);
            Assert.Equal(MegaPackEverywhereSellingState.EnterKey, State);

            EnterKey.GetKeyCommand.Execute(null);
            Assert.Equal(MegaPackEverywhereSellingState.Offer, State);
        }

        [Fact]
        public void ReactivatedKeyIsReportedAndClosesKeyEntry()
        {
            _wizard.Start();
            Offers.AlreadyHaveKeyCommand.Execute(null);
            EnterKey.Key = "MEGA-ELSEWHERE";
            // With Reactivates still false, reactivation logs nothing. Once it is true, the key is
            // logged as activated and the navigator closes the window.
            EnterKey.ReactivateKeyCommand.Execute(null);
            Assert.DoesNotContain("activated MEGA-ELSEWHERE", _services.Log);

            _services.Reactivates = true;
            EnterKey.ReactivateKeyCommand.Execute(null);
            Assert.Contains("activated MEGA-ELSEWHERE", _services.Log);
            Assert.Equal("close PackStateViewModel", _navigator.Calls.Last());
        }
    }

    /// <summary>
    /// Builds the machine with SyncExecutor starting at Initial. The asserts read _events right
    /// after Fire, so they expect the handlers to have run by then.
    /// </summary>
    public class MegaPackStateMachineTests
    {
        private readonly MegaPackEverywhereStateMachine _machine =
            new MegaPackEverywhereStateMachine(new SyncExecutor(), MegaPackEverywhereSellingState.Initial);
        private readonly List<string> _events = new List<string>();

        public MegaPackStateMachineTests()
        {
            // Each handler records one string. The expected lists therefore also show which
            // triggers raise no recorded event.
            _machine.EnterKeyInstalled += (sender, e) => _events.Add("installed " + e.Key);
            _machine.UrlPayPalOpening += (e, fromDiscount) => _events.Add($"paypal {e.Offer.Product} {fromDiscount}");
            _machine.EnterKeyAccept += (sender, e) => _events.Add("accept " + e.Key);
            _machine.SuccessDialog += (sender, e) => _events.Add("success dialog");
            _machine.EnterKeyTypingClose += (sender, e) => _events.Add("typing close");
            _machine.Completed += () => _events.Add("completed");
        }

        [Fact]
        public void InstalledPackStartsAtItsKey()
        {
            // From Initial, this trigger jumps straight to EnterKeyInstalled and passes the key to
            // the handler.
            _machine.Fire(MegaPackEverywhereStateMachineTrigger.EnterKeyInstalledShow, "MEGA-1");

            Assert.Equal(MegaPackEverywhereSellingState.EnterKeyInstalled, _machine.CurrentState);
            Assert.Equal(new[] { "installed MEGA-1" }, _events);
        }

        [Fact]
        public void AcceptedKeyLeadsToTheSuccessDialogThenCompletion()
        {
            // The offer is shown, then closed, then paid with PayPal; the True in the expected
            // string marks that payment as coming after the close. Typing, GetKey and
            // AlreadyHaveKey add no entries. Accept, the success dialog and completion follow in
            // that order.
            _machine.Fire(MegaPackEverywhereStateMachineTrigger.OfferShow);
            _machine.Fire(MegaPackEverywhereStateMachineTrigger.CloseClicked);
            _machine.Fire(MegaPackEverywhereStateMachineTrigger.OfferPayPalButtonClicked,
                new Offer(1, Products.MegaPackDisneyPromo50, PackType.All, OfferType.Nonsubscription, Currency.Usd));
            _machine.Fire(MegaPackEverywhereStateMachineTrigger.UrlOpened);
            _machine.Fire(MegaPackEverywhereStateMachineTrigger.EnterKeyTyping, "MEGA-1");
            _machine.Fire(MegaPackEverywhereStateMachineTrigger.EnterKeyGetKey);
            _machine.Fire(MegaPackEverywhereStateMachineTrigger.OfferAlreadyHaveKeyClicked);
            _machine.Fire(MegaPackEverywhereStateMachineTrigger.EnterKeyAccept, "MEGA-1");
            _machine.Fire(MegaPackEverywhereStateMachineTrigger.SuccessDialogShow);

            Assert.Equal(new[] { "paypal MegaPackDisneyPromo50 True", "accept MEGA-1", "success dialog", "completed" }, _events);
        }

        [Fact]
        public void TriggersAStateDoesNotTakeAreIgnored()
        {
            // From Initial, SuccessDialogShow and EnterKeyTyping are not taken. OfferShow moves
            // the machine to Offer, and Offer does not take KeyRetrievalFailed. None of these
            // raise events, and no automatic activation is reported.
            _machine.Fire(MegaPackEverywhereStateMachineTrigger.SuccessDialogShow);
            _machine.Fire(MegaPackEverywhereStateMachineTrigger.EnterKeyTyping, "MEGA-1");
            _machine.Fire(MegaPackEverywhereStateMachineTrigger.OfferShow);
            _machine.Fire(MegaPackEverywhereStateMachineTrigger.KeyRetrievalFailed);

            Assert.Equal(MegaPackEverywhereSellingState.Offer, _machine.CurrentState);
            Assert.False(_machine.HasKeyBeenActivatedAutomatically());
            Assert.Empty(_events);
        }
    }
}
