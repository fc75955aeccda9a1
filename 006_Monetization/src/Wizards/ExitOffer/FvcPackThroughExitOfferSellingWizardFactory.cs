/*
 * Builds exit-offer selling wizards: the constructor only stores the shared services, and each
 * CreateInstance call assembles a new per-wizard object graph around them. CreateInstance reads
 * the preferred currency, picks exactly one offer from the pack offers factory, and wraps it in a
 * text provider, a view-model factory and a UI service. It then creates a fresh state machine and
 * passes everything, stored services included, to FvcPackThroughExitOfferSellingWizard. The
 * premium-support delegate is called here to choose the offer and is also handed on to the text
 * provider and the wizard, so those parts can evaluate it again later.
 */
using System;
using System.Collections.Generic;
using Analytics;
using Common.Experiments.Tools;
using Common.DravotoDialogs;
using Common.Models;
using Common.Services;
using Common.Tools;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Packs.ExitOffer;
using Monetization.Payments;
using Monetization.Services;
using Monetization.Services.KingLevel;
using Monetization.Services.KingLevel.Repositories;
using Monetization.Services.ReactivateKey;
using Monetization.Services.TextProviders.KingLevel;
using Common;
using Monetization.Payments.PriceProvidersInterfaces;
using Monetization.Services.InApp;
using Monetization.Services.KeyAutoActivation;
using Monetization.Services.TextProviders;

namespace Monetization.Wizards.ExitOffer
{
    public class FvcPackThroughExitOfferSellingWizardFactory : IPackThroughExitOfferSellingWizardFactory
    {
        private readonly IPack _pack;
        private readonly IAnalytics _analytics;
        private readonly INavigator _navigator;
        private readonly IUnlimitedPriceProvider _unlimitedPriceProvider;
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly ILicenseChecker _premiumPackLicenseChecker;
        private readonly INotifyDialogShower _dialogShower;
        private readonly IExecutor _executor;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        /// <summary>
        /// The four payment systems share one interface and differ only by parameter position, so
        /// swapping constructor arguments still compiles but sends payments through the wrong
        /// system.
        /// </summary>
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _inAppFastspringPaymentSystem;
        private readonly IPaymentSystem _paddlePaymentSystem;
        private readonly IPaymentSystem _inAppPaddlePaymentSystem;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IExitOfferEventsFactory _exitOfferEventsFactory;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly IPackOffersFactory _packOffersFactory;
        private readonly IExtendablePaymentParametersBuilder _paymentParametersBuilder;
        private readonly IInAppSuccessfulPaymentDetector _inAppSuccessfulPaymentDetector;
        private readonly IAutoActivationService _autoActivationService;
        private readonly IDiscountAmountProvider _discountAmountProvider;
        private readonly ApplicationSettings _applicationSettings;
        /// <summary>
        /// Kept as a delegate rather than a bool, so the condition is read when a wizard is created
        /// rather than when this factory is built.
        /// </summary>
        private readonly Func<bool> _isNeedToShowPremiumSupportExitWindow;

        public FvcPackThroughExitOfferSellingWizardFactory(IPack pack,
            IAnalytics analytics,
            INavigator navigator,
            IUnlimitedPriceProvider unlimitedPriceProvider,
            IOfferCurrencyProvider offerCurrencyProvider,
            IKeyValidationTextProvider keyValidationTextProvider,
            ILicenseChecker premiumPackLicenseChecker,
            INotifyDialogShower dialogShower,
            IExecutor executor,
            IKeyActivationStatisticsSender keyActivationStatisticsSender,
            IPaymentSystem payPalPaymentSystem,
            IPaymentSystem inAppFastspringPaymentSystem,
            IPaymentSystem paddlePaymentSystem,
            IPaymentSystem inAppPaddlePaymentSystem,
            IReactivateKeyService reactivateKeyService,
            IExitOfferEventsFactory exitOfferEventsFactory,
            ICompatibilityChecker inAppCompatibilityChecker,
            IPackOffersFactory packOffersFactory,
            IExtendablePaymentParametersBuilder paymentParametersBuilder,
            IInAppSuccessfulPaymentDetector inAppSuccessfulPaymentDetector,
            IAutoActivationService autoActivationService,
            IDiscountAmountProvider discountAmountProvider,
            ApplicationSettings applicationSettings,
            Func<bool> isNeedToShowPremiumSupportExitWindow)
        {
            _pack = pack;
            _analytics = analytics;
            _navigator = navigator;
            _unlimitedPriceProvider = unlimitedPriceProvider;
            _offerCurrencyProvider = offerCurrencyProvider;
            _keyValidationTextProvider = keyValidationTextProvider;
            _premiumPackLicenseChecker = premiumPackLicenseChecker;
            _dialogShower = dialogShower;
            _executor = executor;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _payPalPaymentSystem = payPalPaymentSystem;
            _inAppFastspringPaymentSystem = inAppFastspringPaymentSystem;
            _paddlePaymentSystem = paddlePaymentSystem;
            _inAppPaddlePaymentSystem = inAppPaddlePaymentSystem;
            _reactivateKeyService = reactivateKeyService;
            _exitOfferEventsFactory = exitOfferEventsFactory;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;
            _packOffersFactory = packOffersFactory;
            _paymentParametersBuilder = paymentParametersBuilder;
            _inAppSuccessfulPaymentDetector = inAppSuccessfulPaymentDetector;
            _autoActivationService = autoActivationService;
            _discountAmountProvider = discountAmountProvider;
            _applicationSettings = applicationSettings;

            _isNeedToShowPremiumSupportExitWindow = isNeedToShowPremiumSupportExitWindow;
        }

        public IPackThroughExitOfferSellingWizard CreateInstance()
        {
            // The currency is read once per wizard; the text provider keeps this value for that
            // wizard's whole life.
            var preferableOfferCurrency = _offerCurrencyProvider.GetCurrency();
            // The branch below adds exactly one offer, so the view-model factory always receives a
            // single-element list.
            var offers = new List<IOffer>();

            // When the delegate returns true, the premium-support variant is offered; otherwise
            // the plain exit offer is. Both use the same price and discount providers.
            if (_isNeedToShowPremiumSupportExitWindow())
            {
                var offer = _packOffersFactory.GetPremiumSupportPackThroughExitOffer(_unlimitedPriceProvider, _discountAmountProvider);
                offers.Add(offer);
            }
            else
            {
                var offer = _packOffersFactory.GetPackThroughExitOffer(_unlimitedPriceProvider, _discountAmountProvider);
                offers.Add(offer);
            }

            // The text provider gets the delegate itself, not the result used above, so its texts
            // could disagree with the chosen offer if the condition changes between calls.
            var textProvider = new ExitOfferTextProvider(preferableOfferCurrency, _isNeedToShowPremiumSupportExitWindow);
            var offersViewModelsFactory = new ExitOfferViewModelsFactory(_keyValidationTextProvider, textProvider, offers);
            var exitOfferSaleUiService = new ExitOfferSaleUiService(offersViewModelsFactory, _navigator, _dialogShower);
            // A new state machine per wizard keeps one wizard's state from carrying over into the
            // next instance.
            var stateMachine = new ExitOfferSaleStateMachine(_executor);

            // Positional arguments must match the wizard constructor's order; the four payment
            // systems are passed in the same order this factory received them.
            return new FvcPackThroughExitOfferSellingWizard(_pack,
                _analytics,
                _premiumPackLicenseChecker,
                stateMachine,
                exitOfferSaleUiService,
                _keyActivationStatisticsSender,
                _payPalPaymentSystem,
                _inAppFastspringPaymentSystem,
                _paddlePaymentSystem,
                _inAppPaddlePaymentSystem,
                _inAppCompatibilityChecker,
                _reactivateKeyService,
                _exitOfferEventsFactory,
                _paymentParametersBuilder,
                _inAppSuccessfulPaymentDetector,
                _autoActivationService,
                _applicationSettings,
                _isNeedToShowPremiumSupportExitWindow);
        }
    }
}
