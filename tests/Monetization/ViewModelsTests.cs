/*
 * Exercises monetization view models against a recording navigator and a recording analytics
 * sender. It covers popups that close themselves, a shopping cart's price and renewal texts, and
 * the in-app cart and model reporting loading, errors and paid orders. It also covers offers going
 * busy on a payment click and a container that shows one child at a time. Nested classes supply an
 * offer with one add-on, a link built from the product name, popup analytics that log into a
 * shared list, and fixed exit offer texts. Facts assert call order across these logs, so the order
 * in which commands run matters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Analytics.Events.FVC;
using Monetization.Model;
using Monetization.Model.FVC;
using Monetization.Payments;
using Monetization.Services;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.AdditionalItems;
using Monetization.Services.TextProviders.Checkout;
using Monetization.Services.TextProviders.InApp;
using Monetization.Services.TextProviders.PackForms;
using Monetization.ViewModels;
using Tests.Helpers;
using Xunit;
using Texts = Monetization.Resources.Monetization;

namespace Tests.Monetization
{
    public class ViewModelsTests
    {
        /// <summary>
        /// Records navigation as strings; several facts index Calls by position, so the order of
        /// shows and closes is part of what they check.
        /// </summary>
        private readonly Navigator _navigator = new Navigator();
        private readonly RecordingAnalytics _analytics = new RecordingAnalytics();

        /// <summary>
        /// Logs analytics calls into the same list the fact uses for the popup's callbacks, so one
        /// list shows whether each event came before or after the popup's own action.
        /// </summary>
        private class PopupAnalytics : IPaidFunctionalityAttentionPopupAnalyticsSender
        {
            private readonly List<string> _calls;
            public PopupAnalytics(List<string> calls) => _calls = calls;
            public void SendShowPopupEvent() => _calls.Add("show event");
            public void SendRemoveBrandingClickEvent() => _calls.Add("remove branding event");
            public void SendContinueClickEvent() => _calls.Add("continue event");
            public void SendClosePopupEvent() => _calls.Add("close event");
        }

        /// <summary>
        /// A gold pack offer in euro whose total of 34.90 is the 29.95 price plus the 4.95
        /// technical support add-on.
        /// </summary>
        private class OfferWithAddOns : IOffer
        {
            public decimal TotalPrice => 34.90m;
            public decimal PreviousPrice => 0;
            public decimal Price => 29.95m;
            public decimal DiscountAmount => 0;
            public Products Product => Products.MegaPack;
            public PackType Pack => PackType.GoldPack;
            public OfferType Type => OfferType.Unlimited;
            public Currency Currency => Currency.Euro;
            public string Coupon => null;
            public IAdditionalOfferItem[] AdditionalItems => new IAdditionalOfferItem[] { new AddOn() };
        }

        private class AddOn : IAdditionalOfferItem
        {
            public Products Product => Products.TechnicalSupport;
            public OfferType Type => OfferType.Unlimited;
            public decimal Price => 4.95m;
        }

        private class Links : ILinkGenerator
        {
            /// <summary>
            /// Appends the product name to a fixed base, so the cart's target URL shows which offer
            /// the link was generated for.
            /// </summary>
            public string GenerateLinkFor(IPaymentInfo paymentInfo) => "https://sites.shop.example/dravoto/instant/" + paymentInfo.Offer.Product;
        }

        [Fact]
        public void PopupsCloseThemselvesAndKeepTheChoice()
        {
            // Convert sets the choice flag and Continue clears it again; each command closes the
            // popup, which gives two close entries.
            var halfVideo = new HalfVideoAttentionPopupViewModel(_navigator);
            halfVideo.ConvertFullVideoCommand.Execute(null);
            Assert.True(halfVideo.ConvertFullVideoButtonClicked);
            halfVideo.ContinueCommand.Execute(null);
            Assert.False(halfVideo.ConvertFullVideoButtonClicked);
            Assert.Equal(new[] { "close HalfVideoAttentionPopupViewModel", "close HalfVideoAttentionPopupViewModel" }, _navigator.Calls);

            var offers = 0;
            // The show-offer command calls the supplied callback once and closes through the
            // navigator's popup path, logged as "close popup" after the two earlier entries.
            var slowSpeed = new SlowSpeedAttentionPopupViewModel(_navigator, new SlowSpeedAttentionPopupTextProvider(), () => offers++);
            slowSpeed.ShowOfferCommand.Execute(null);
            Assert.Equal(1, offers);
            Assert.Equal("close popup", _navigator.Calls[2]);
        }

        [Fact]
        public void PaidFunctionalityPopupReportsEachButtonBeforeClosing()
        {
            var calls = new List<string>();
            // The offer callback logs the navigator's call count when it runs. With only the show
            // recorded, "offer 1" means the callback ran before any close.
            var popup = new PaidFunctionalityAttentionPopupViewModel(_navigator, null, null, new PopupAnalytics(calls),
                PaidFunctionalityAttentionPopupStartupLocation.CenterOwner, () => calls.Add("offer " + _navigator.Calls.Count));
            popup.ContinueButtonClicked += () => calls.Add("continue");

            _navigator.ShowPopup();
            popup.ShowOfferCommand.Execute(null);
            popup.ContinueCommand.Execute(null);

            // Showing sends the show event, and ShowOffer sends the remove-branding event before
            // its callback. Continue raises ContinueButtonClicked before sending its event. The
            // navigator holds two entries in all: the show and one more.
            Assert.Equal(new[] { "show event", "remove branding event", "offer 1", "continue", "continue event" }, calls);
            Assert.Equal(2, _navigator.Calls.Count);
        }

        [Fact]
        public void ShoppingCartShowsPricesAndTheRenewal()
        {
            SplitTestsState.UseOfferwallGroup(global::SplitTesting.Tests.OfferwallOnSecondConversionSplitTest.Groups.Disabled);
            // A week trial at 0.95 that renews at 4.95; the renewal text names that price and the
            // date seven days from now in the current UI culture's short format.
            var trial = new SubscriptionOffer(0.95m, Products.MegaPack7DaysTrialEverywhere, PackType.MegaPack, OfferType.Week, Currency.Usd, recurringPrice: 4.95m);
            var cart = new ShoppingCartOfferDescriptionViewModel(new PaymentInfo(Guid.NewGuid(), trial), CheckoutTextProvider.OneWeekTrial,
                new AdditionalItemTextProviderFactory());

            // Prices print as currency code, a space, then the amount with two decimals.
            Assert.Equal("USD 0.95", cart.TotalPrice);
            Assert.True(cart.IsSubscriptionInfoVisible);
            Assert.Contains($"USD 4.95 from {DateTime.Now.AddDays(7).ToString("d", CultureInfo.CurrentUICulture)}", cart.SubscriptionRenewInformation);
            // A single-item order has no price breakdown, and the image path is the mega pack's.
            Assert.Empty(cart.PriceDetails);
            Assert.Equal("../../Images/Offers/mega_transparent.png", cart.PackImagePath);

            var withAddOns = new ShoppingCartOfferDescriptionViewModel(new PaymentInfo(Guid.NewGuid(), new OfferWithAddOns()),
                CheckoutTextProvider.Lifetime, new AdditionalItemTextProviderFactory());
            // With an add-on, the total is the offer's TotalPrice. The breakdown lists the main
            // price first and then each add-on, titled by the additional-item factory. A one-time
            // offer hides the renewal info and leaves its text null.
            Assert.Equal("EUR 34.90", withAddOns.TotalPrice);
            Assert.False(withAddOns.IsSubscriptionInfoVisible);
            Assert.Null(withAddOns.SubscriptionRenewInformation);
            Assert.Equal(new[] { "EUR 29.95", "EUR 4.95" }, Array.ConvertAll(withAddOns.PriceDetails, detail => detail.Price));
            Assert.Equal(Texts.TechnicalSupportStripeShoppingCartTitle, withAddOns.PriceDetails[1].Title);
            Assert.True(withAddOns.PriceDetails[1].IsDescriptionVisibility);
        }

        [Fact]
        public void InAppCartReportsTheLoadingTimeAndDetectsThePaidOrder()
        {
            var session = Guid.NewGuid();
            var offer = new Offer(29.95m, Products.MegaPackLifetimeEverywhere, PackType.MegaPack, OfferType.OneTimeOfferRegularPriceUnlimited, Currency.Usd);
            var model = new InAppPaymentModel(new PaymentInfo(session, offer), new Links(), _analytics);
            // The last argument is the location that the loading event reports.
            var cart = new FastspringInAppShoppingCartViewModel(new MegaPackInAppPaymentTextProvider(), model, null, "exit");
            var detected = 0;
            model.SuccessfulPaymentDetectedEvent += () => detected++;

            Assert.Equal(new Uri("https://sites.shop.example/dravoto/instant/MegaPackLifetimeEverywhere"), cart.TargetUrl);
            // Only the first completion after a start is reported, so the second completion adds
            // no event. The event carries pack, offer type, location, session id and "FS".
            cart.InAppOpeningStartedCommand.Execute(null);
            cart.InAppOpeningCompletedCommand.Execute(null);
            cart.InAppOpeningCompletedCommand.Execute(null);
            var loaded = Assert.IsType<SuccessInAppLoadingEvent>(Assert.Single(_analytics.Events));
            Assert.Equal("MegaPack", loaded.PackType);
            Assert.Equal("OneTimeOfferRegularPriceUnlimited", loaded.OfferType);
            Assert.Equal("exit", loaded.Location);
            Assert.Equal(session, loaded.PaymentSessionId);
            Assert.Equal("FS", loaded.PaymentSystemTwoLetters);
            // The loading animation is hidden once opening completes.
            Assert.False(cart.IsAnimationVisible);

            // A checkout page does not count as paid, but the order-complete page does. Loading it
            // twice raises the detected event only once.
            cart.DocumentLoadedCommand.Execute(new Uri("https://sites.shop.example/dravoto/checkout"));
            Assert.False(model.SuccessfulPaymentDetected);
            cart.DocumentLoadedCommand.Execute(new Uri("https://sites.shop.example/dravoto/order/complete"));
            cart.DocumentLoadedCommand.Execute(new Uri("https://sites.shop.example/dravoto/order/complete"));
            Assert.True(model.SuccessfulPaymentDetected);
            Assert.Equal(1, detected);

            // The selected payment system is stored on the model, and an error goes out as a
            // second analytics event carrying the error text.
            cart.PaymentSystemSelectedCommand.Execute("paypal");
            Assert.Equal("paypal", model.PaymentSystem);
            cart.HandleErrorCommand.Execute("page failed");
            Assert.Equal("page failed", Assert.IsType<PaymentUrlRequestErrorEvent>(_analytics.Events[1]).Error);
        }

        [Fact]
        public void InterruptedOrClosedOpeningIsNotReported()
        {
            var offer = new Offer(29.95m, Products.MegaPackLifetimeEverywhere, PackType.MegaPack, OfferType.OneTimeOfferRegularPriceUnlimited, Currency.Usd);
            var model = new InAppPaymentModel(new PaymentInfo(Guid.NewGuid(), offer), new Links(), _analytics);
            var closeRequests = 0;
            model.CloseRequested += () => closeRequests++;

            // Interrupting or closing the in-app view after a start cancels the pending report, so
            // a later LoadCompleted sends nothing. Across InAppClosed and CloseInApp,
            // CloseRequested is raised once.
            model.StartOpeningInApp();
            model.InterruptOpeningInApp();
            model.LoadCompleted("FS", "exit");
            model.StartOpeningInApp();
            model.InAppClosed();
            model.LoadCompleted("FS", "exit");
            model.CloseInApp();

            Assert.Empty(_analytics.Events);
            Assert.Equal(1, closeRequests);
        }

        [Fact]
        public void OffersAreBusyFromAPaymentClickUntilHidden()
        {
            var offer = new Offer(9.95m, Products.FrfExitOffer, PackType.MegaPack, OfferType.OneTimeOfferRegularPriceUnlimited, Currency.Usd);
            var exitOffer = new ExitOfferViewModel(offer, new ExitOfferTexts());
            var paid = new List<IOffer>();
            exitOffer.OnPayPalButtonClicked += paid.Add;

            // With the offer visible, a PayPal click passes the offer to the subscriber and marks
            // the view busy; hiding the view clears the flag.
            exitOffer.IsVisible = true;
            exitOffer.PayPalCommand.Execute(null);
            Assert.True(exitOffer.IsBusy);
            Assert.Same(offer, Assert.Single(paid));
            exitOffer.IsVisible = false;
            Assert.False(exitOffer.IsBusy);
            Assert.True(exitOffer.AlreadyHaveKeyVisible);
            Assert.Equal(global::Monetization.Model.PaymentButtonCountsVariants.OneButton, exitOffer.PaymentButtonCountsVariant);

            // The shown prices come from the set model, 59.9 and 19.95, not from the offer's 9.95.
            // The euro provider gives the euro sign, 59.9 keeps one decimal, and the German
            // culture selects the DE corner image.
            var superSale = new SuperSaleOfferViewModel(offer, new CurrencyProvider { Currency = Currency.Euro }, new MegaPackNewDesignFormsTextProvider(),
                new SuperSalePacksSetModel(new SuperSalePacksSet(PackType.GoldPack, PackType.WebPack), 59.9m, 19.95m), new CultureInfo("de-DE"));
            superSale.PayWithCardCommand.Execute(null);
            Assert.True(superSale.IsBusy);
            Assert.Equal("€59.9", superSale.Price);
            Assert.Equal("€19.95", superSale.DiscountPrice);
            Assert.Equal("/Resources/ic_cornerDE.png", superSale.CornerImagePath);
        }

        [Fact]
        public void ContainerShowsOneStateAndRefusesOthers()
        {
            // The children are assigned through the initializer, and SwitchTo accepts only those
            // same instances.
            var container = new ExitOfferStateViewModel("Title")
            {
                EnterKeyViewModel = new EnterKeyViewModel(new KeyValidationTextProvider("Thanks")),
                WaitingKeyViewModel = new WaitingKeyViewModel(new WaitingKeyTextProvider())
            };
            var titles = 0;
            // Counts Title change notifications; each switch raises one, which gives two.
            container.PropertyChanged += (sender, args) => titles += args.PropertyName == "Title" ? 1 : 0;

            // Switching shows the target and hides the child shown before, so only the key entry
            // is visible afterwards.
            container.SwitchTo(container.WaitingKeyViewModel);
            container.SwitchTo(container.EnterKeyViewModel);

            Assert.True(container.EnterKeyViewModel.IsVisible);
            Assert.False(container.WaitingKeyViewModel.IsVisible);
            Assert.Equal(2, titles);
            // A different instance of a child type, or a child that belongs to another container,
            // is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => container.SwitchTo(new WaitingKeyViewModel(new WaitingKeyTextProvider())));
            Assert.Throws<ArgumentException>(() => new SuperSalePackStateViewModel(new MegaPackNewDesignFormsTextProvider())
                .SwitchTo(container.EnterKeyViewModel));
        }

        /// <summary>
        /// Fixed texts that let the exit offer be built without reading resources.
        /// </summary>
        private class ExitOfferTexts : global::Monetization.Services.TextProviders.KingLevel.IExitOfferTextProvider
        {
            public string PurchaseHeader => "Get the Mega Pack";
            public string OfferHeader => "Wait!";
            public string OfferSubheaderPart1 => "1";
            public string OfferSubheaderPart2 => "2";
            public string OfferSubheaderPart3 => "3";
            public List<string> OfferFeatures => new List<string> { "Fast" };
            public string OfferFooterHeader => "Now";
            public string PayPalButtonText => "PayPal";
            public string PayWithCardButtonText => "Card";
        }
    }
}
