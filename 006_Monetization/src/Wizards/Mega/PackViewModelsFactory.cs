/*
 * Builds each view model from dependencies injected once, so repeated calls give new objects that
 * share the same providers, offers and analytics. PackSaleUiService passes this factory to its
 * base. In its own InitializeViewModels it then calls CreateDiscountOfferViewModel,
 * CreateWaitingKeyViewModel and CreateSurveyViewModel and wires the results into the container.
 * Only the discount offer goes through DiscountOfferViewModelFactory. The waiting-key and survey
 * view models get text providers created here on each call rather than injected ones.
 */
using System.Collections.Generic;
using Analytics;
using Monetization.Payments;
using Monetization.Services.DesignProviders;
using Monetization.Services.SuperSale;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.PackFeatures;
using Monetization.Services.TextProviders.PackForms;
using Monetization.ViewModels;

namespace Monetization.Wizards.Mega
{
	/// <summary>
	/// Creates a pack sale's view models: the container titled with the purchase header, the offers,
	/// the discount offer, key entry, the waiting for a key and the survey after the offer.
	/// </summary>
	public class PackViewModelsFactory : ISuperSalePackViewModelsFactory
	{
		private readonly IKeyValidationTextProvider _keyValidationTextProvider;
		private readonly IPackFormsTextProvider _packFormsTextProvider;
		private readonly IPackFeaturesTextProvider _packFeaturesTextProvider;
		private readonly IOfferDesignProvider _offerDesignProvider;
		private readonly DiscountOfferViewModelFactory _discountOfferViewModelFactory;
		private readonly IEnumerable<IOffer> _offers;
		private readonly IAnalytics _analytics;

		public PackViewModelsFactory(IKeyValidationTextProvider keyValidationTextProvider,
			IPackFormsTextProvider packFormsTextProvider,
			IPackFeaturesTextProvider packFeaturesTextProvider,
			IOfferDesignProvider offerDesignProvider,
			DiscountOfferViewModelFactory discountOfferViewModelFactory,
			IEnumerable<IOffer> offers,
			IAnalytics analytics)
		{
			_keyValidationTextProvider = keyValidationTextProvider;
			_packFormsTextProvider = packFormsTextProvider;
			_packFeaturesTextProvider = packFeaturesTextProvider;
			_offerDesignProvider = offerDesignProvider;
			_discountOfferViewModelFactory = discountOfferViewModelFactory;
			_offers = offers;
			_analytics = analytics;
		}

		/// <summary>
		/// The header text is read from the provider at each call. The container's content list is
		/// its base's view models plus the discount offer and the survey, so those two must be set
		/// before the list is read.
		/// </summary>
		public ISuperSalePackStateViewModel CreatePackContainerViewModel()
		{
			return new PackStateViewModel(_packFormsTextProvider.PurchaseHeader);
		}

		public ISingleOfferViewModel CreateOfferViewModel()
		{
			// The whole injected offer sequence is passed as given, without being copied or
			// filtered here.
			return new PackOffersViewModel(_offers, _packFormsTextProvider, _packFeaturesTextProvider, _offerDesignProvider);
		}

		public IEnterKeyViewModel CreateEnterKeyViewModel()
		{
			return new EnterKeyViewModel(_keyValidationTextProvider);
		}

		public DiscountOfferViewModel CreateDiscountOfferViewModel()
		{
			return _discountOfferViewModelFactory.CreateDiscountOfferViewModel();
		}

		public IWaitingKeyViewModel CreateWaitingKeyViewModel()
		{
			return new WaitingKeyViewModel(new WaitingKeyTextProvider());
		}

		public SurveyAfterOfferViewModel CreateSurveyViewModel()
		{
			// The survey shares this factory's analytics, to which its OK command reports the
			// chosen answer.
			return new SurveyAfterOfferViewModel(new SurveyAfterOfferTextProvider(), _analytics);
		}
	}
}
