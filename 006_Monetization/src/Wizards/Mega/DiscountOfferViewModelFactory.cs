/*
 * Builds discount offer view models from one offer and two text providers fixed at construction,
 * so every view model it creates shows that same offer. PackViewModelsFactory delegates its
 * CreateDiscountOfferViewModel call here.
 */
using Monetization.Payments;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.PackForms;
using Monetization.ViewModels;

namespace Monetization.Wizards.Mega
{
	public class DiscountOfferViewModelFactory
	{
		private readonly IOffer _offer;
		private readonly IDiscountOfferTextProvider _discountOfferTextProvider;
		private readonly IPackFormsTextProvider _packFormsTextProvider;

		public DiscountOfferViewModelFactory(IOffer offer, IDiscountOfferTextProvider discountOfferTextProvider,
			IPackFormsTextProvider packFormsTextProvider)
		{
			_offer = offer;
			_discountOfferTextProvider = discountOfferTextProvider;
			_packFormsTextProvider = packFormsTextProvider;
		}

		public DiscountOfferViewModel CreateDiscountOfferViewModel()
		{
			// Each call returns a new view model, so handlers wired onto one are not on the next.
			return new DiscountOfferViewModel(_offer, _discountOfferTextProvider, _packFormsTextProvider);
		}
	}
}
