/*
 * Builds a new, fully wired selling wizard for the all-platform mega pack on each call, using
 * services injected once at construction. CreateInstance creates text providers for the given
 * purchase form source. It collects the regular offers and one discounted one-time offer from the
 * subscription price provider, then layers these into view-model factories and a UI service. That
 * UI service, the stored payment systems and services, and a fresh state machine starting in the
 * Initial state go to a new wizard. The factory keeps no per-call state, so each wizard gets its
 * own text providers, offers, view models and state machine.
 */
using System.Collections;
using System.Collections.Generic;
using Analytics;
using Common;
using Common.Experiments.Tools;
using Common.Features;
using Common.DravotoDialogs;
using Common.Models;
using Common.Services;
using Common.Tools;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Packs.Mega;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using Monetization.Resources;
using Monetization.Services;
using Monetization.Services.AnalyticsSenders;
using Monetization.Services.DesignProviders;
using Monetization.Services.InApp;
using Monetization.Services.KeyAutoActivation;
using Monetization.Services.ReactivateKey;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.PackFeatures;
using Monetization.Services.TextProviders.PackForms;
using Texts = Monetization.Resources.Monetization;

namespace Monetization.Wizards.Mega
{
	public class MegaPackEverywhereSellingWizardFactory : IMegaPackSellingWizardFactory
	{
		private readonly IPack _megaPack;
		private readonly INavigator _navigator;
		private readonly ISubscriptionPricesProvider _subscriptionPricesProvider;
		private readonly IOfferCurrencyProvider _offerCurrencyProvider;
		private readonly IKeyValidationTextProvider _keyValidationTextProvider;
		private readonly ILicenseChecker _megaPackLicenseChecker;
		private readonly INotifyDialogShower _dialogShower;
		private readonly IExecutor _asyncExecutor;
		private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
		private readonly IAnalytics _analytics;
		/// <summary>
		/// The five payment systems share one interface and differ only by constructor position, so
		/// they are told apart by which parameter they arrive in.
		/// </summary>
		private readonly IPaymentSystem _payPalPaymentSystem;
		private readonly IPaymentSystem _fastSpringPaymentSystem;
		private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
		private readonly IPaymentSystem _paddlePaymentSystem;
		private readonly IPaymentSystem _inAppPaddlePaymentSystem;
		private readonly ICompatibilityChecker _inAppCompatibilityChecker;
		private readonly IReactivateKeyService _reactivateKeyService;
		private readonly IBusinessFeature _giraffeDisplayCondition;
		private readonly IPackOffersFactory _packOffersFactory;
		private readonly IOfferDesignProvider _offerDesignProvider;
		private readonly IOfferAnalyticsSender _offerAnalyticsSender;
		private readonly IExtendablePaymentParametersBuilder _paymentsParametersBuilder;
		private readonly IDiscountOfferAnalyticsSender _discountOfferAnalyticsSender;
		private readonly IInAppSuccessfulPaymentDetector _inAppSuccessfulPaymentDetector;
		private readonly IAutoActivationService _autoActivationService;
		private readonly ApplicationSettings _applicationSettings;

		/// <summary>
		/// Only stores its arguments. Because five parameters have the same IPaymentSystem type,
		/// swapping their order where the factory is constructed still compiles but hands the
		/// wizard the wrong systems.
		/// </summary>
		public MegaPackEverywhereSellingWizardFactory(
			IPack megaPack,
			INavigator navigator,
			ISubscriptionPricesProvider subscriptionPricesProvider,
			IOfferCurrencyProvider offerCurrencyProvider,
			IKeyValidationTextProvider keyValidationTextProvider,
			ILicenseChecker megaPackLicenseChecker,
			INotifyDialogShower dialogShower,
			IExecutor asyncExecutor,
			IKeyActivationStatisticsSender keyActivationStatisticsSender,
			IAnalytics analytics,
			IPaymentSystem payPalPaymentSystem,
			IPaymentSystem fastSpringPaymentSystem,
			IPaymentSystem inAppFastSpringPaymentSystem,
			IPaymentSystem paddlePaymentSystem,
			IPaymentSystem inAppPaddlePaymentSystem,
			ICompatibilityChecker inAppCompatibilityChecker,
			IReactivateKeyService reactivateKeyService,
			IBusinessFeature giraffeDisplayCondition,
			IPackOffersFactory packOffersFactory,
			IOfferDesignProvider offerDesignProvider,
			IOfferAnalyticsSender offerAnalyticsSender,
			IExtendablePaymentParametersBuilder paymentsParametersBuilder,
			IDiscountOfferAnalyticsSender discountOfferAnalyticsSender,
			IInAppSuccessfulPaymentDetector inAppSuccessfulPaymentDetector,
			IAutoActivationService autoActivationService,
			ApplicationSettings applicationSettings)
		{
			_megaPack = megaPack;
			_navigator = navigator;
			_subscriptionPricesProvider = subscriptionPricesProvider;
			_offerCurrencyProvider = offerCurrencyProvider;
			_keyValidationTextProvider = keyValidationTextProvider;
			_megaPackLicenseChecker = megaPackLicenseChecker;
			_dialogShower = dialogShower;
			_asyncExecutor = asyncExecutor;
			_keyActivationStatisticsSender = keyActivationStatisticsSender;
			_analytics = analytics;
			_payPalPaymentSystem = payPalPaymentSystem;
			_fastSpringPaymentSystem = fastSpringPaymentSystem;
			_inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
			_paddlePaymentSystem = paddlePaymentSystem;
			_inAppPaddlePaymentSystem = inAppPaddlePaymentSystem;
			_inAppCompatibilityChecker = inAppCompatibilityChecker;
			_reactivateKeyService = reactivateKeyService;
			_giraffeDisplayCondition = giraffeDisplayCondition;
			_packOffersFactory = packOffersFactory;
			_offerDesignProvider = offerDesignProvider;
			_offerAnalyticsSender = offerAnalyticsSender;
			_paymentsParametersBuilder = paymentsParametersBuilder;
			_discountOfferAnalyticsSender = discountOfferAnalyticsSender;
			_inAppSuccessfulPaymentDetector = inAppSuccessfulPaymentDetector;
			_autoActivationService = autoActivationService;
			_applicationSettings = applicationSettings;
		}

		public IMegaPackSellingWizard CreateInstance(MegaPackPurchaseFormSource purchaseFormSource)
		{
			// Text providers are built per call from the source, so form and feature wording can
			// differ depending on where the purchase form was opened.
			var textProvidersFactory = new MegaPackEverywhereTextProvidersFactory(purchaseFormSource);
			IPackFormsTextProvider packFormsTextProvider = textProvidersFactory.CreatePackFormsTextProvider();
			IPackFeaturesTextProvider packFeaturesTextProvider = textProvidersFactory.CreatePackFeaturesTextProvider();

			// The returned provider goes to the pack view models, not the injected design provider
			// field.
			IOfferDesignProvider offerDesignProvider = GetDesignProviderBySource(purchaseFormSource);

			// Read once and reused for the discounted offer and the currency sign in its text, so
			// the price and sign shown agree.
			var currency = _offerCurrencyProvider.GetCurrency();

			IEnumerable<IOffer> offers = _packOffersFactory.GetMegaPackEverywhereOffers(_subscriptionPricesProvider);

			// Requires the subscription price provider to also implement IDiscountPriceProvider.
			// Otherwise the cast throws InvalidCastException before any wizard is built.
			var discountProvider = (IDiscountPriceProvider)_subscriptionPricesProvider;
			var megaPackSale = GetMegaPackSale();
			// The discounted offer is a one-time purchase covering every pack type, priced at the
			// provider's discount price and tied to the fixed sale product.
			var offer = new Offer(discountProvider.GetDiscountPrice(), megaPackSale, PackType.All, OfferType.Nonsubscription, currency);

			// Discount and discount price are read from the provider again here. The text matches
			// the offer's price only while the provider returns the same values across calls.
			var giraffeOfferTextProvider = new GiraffeOfferTextProvider(Texts.CarambaForMegaPackEverywhere, discountProvider.GetDiscount(), discountProvider.GetDiscountPrice(), currency.ToCurrencySign());
			// Construction runs inside out: the discount offer factory feeds the pack view models
			// factory, which also receives the regular offers, and that factory feeds the UI
			// service.
			var discountOfferViewModelFactory = new DiscountOfferViewModelFactory(offer, giraffeOfferTextProvider, packFormsTextProvider);
			var packViewModelsFactory = new PackViewModelsFactory(_keyValidationTextProvider, packFormsTextProvider, packFeaturesTextProvider, offerDesignProvider, discountOfferViewModelFactory, offers, _analytics);
			var packUiService = new PackSaleUiService(packViewModelsFactory, _navigator, _dialogShower);

			return new MegaPackEverywhereSellingWizard(_megaPack,
				_megaPackLicenseChecker,
				new MegaPackEverywhereStateMachine(_asyncExecutor, MegaPackEverywhereSellingState.Initial),
				packUiService,
				_keyActivationStatisticsSender,
				_analytics,
				_payPalPaymentSystem,
				_fastSpringPaymentSystem,
				_inAppFastSpringPaymentSystem,
				_paddlePaymentSystem,
				_inAppPaddlePaymentSystem,
				_inAppCompatibilityChecker,
				_reactivateKeyService,
				_giraffeDisplayCondition,
				_offerAnalyticsSender,
				_paymentsParametersBuilder,
				purchaseFormSource,
				_discountOfferAnalyticsSender,
				_inAppSuccessfulPaymentDetector,
				_autoActivationService,
				_applicationSettings);
		}

		/// <summary>
		/// The discounted offer always uses this one product, whatever the purchase form source.
		/// </summary>
		private static Products GetMegaPackSale()
		{
			return Products.MegaPackDisneyPromo50;
		}

		/// <summary>
		/// Ignores the source and returns a new instance on every call.
		/// </summary>
		private IOfferDesignProvider GetDesignProviderBySource(MegaPackPurchaseFormSource purchaseFormSource)
		{
			return new MegaPackEverywhereOfferDesignProvider();
		}
	}
}
