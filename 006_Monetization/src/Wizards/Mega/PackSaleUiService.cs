using System;
using Common.DravotoDialogs;
using Common.Services;
using Monetization.ResultHandlers;
using Monetization.Services;
using Monetization.ViewModels;

namespace Monetization.Wizards.Mega
{
	/// <summary>
	/// The pack sale's UI service, in a PackStateViewModel that also holds the discount offer and the
	/// survey. The discount offer pays and takes keys as the offers do, and its own close goes to the
	/// close handler. The survey's OK and close close the container.
	/// </summary>
	public class PackSaleUiService : WaitingKeySaleUiService, IPackSaleUiService, IPackSaleUiServiceSpy
	{
		private readonly PackViewModelsFactory _viewModelsFactory;

		public PackSaleUiService(PackViewModelsFactory viewModelsFactory, INavigator navigator,
			INotifyDialogShower notifyDialogShower)
			: base(viewModelsFactory, navigator, notifyDialogShower)
		{
			_viewModelsFactory = viewModelsFactory;
		}

		public event Action SurveyOkClicked;
		public event Action SurveyCloseClicked;

		PackStateViewModel IPackSaleUiServiceSpy.ContainerViewModel => PackContainer;

		private PackStateViewModel PackContainer => (PackStateViewModel)ContainerViewModel;

		public void InitializeViewModels(IOfferResultHandler offerHandler, ICloseHandler closeHandler, IEnterKeyResultHandler enterKeyHandler)
		{
			InitializeViewModels(offerHandler, enterKeyHandler);

			var discountOffer = _viewModelsFactory.CreateDiscountOfferViewModel();
			discountOffer.OnPayPalButtonClicked += offerHandler.HandlePayWithPayPal;
			discountOffer.OnPayWithCardButtonClicked += offerHandler.HandlePayWithCard;
			discountOffer.OnAlreadyHaveKeyButtonClicked += offerHandler.HandleAlreadyHaveKey;
			discountOffer.OnCloseButtonClicked += closeHandler.HandleClose;
			PackContainer.DiscountOfferViewModel = discountOffer;
			PackContainer.WaitingKeyViewModel = _viewModelsFactory.CreateWaitingKeyViewModel();

			PackContainer.SurveyViewModel = _viewModelsFactory.CreateSurveyViewModel();
			PackContainer.SurveyViewModel.OnOkClicked += () =>
			{
				CloseEnterKey();
				SurveyOkClicked?.Invoke();
			};
			PackContainer.SurveyViewModel.OnCloseClicked += () =>
			{
				CloseEnterKey();
				SurveyCloseClicked?.Invoke();
			};
		}

		public void ShowDiscountOffer()
		{
			Show(PackContainer.DiscountOfferViewModel);
		}

		public void ShowSurveyAfterOffer()
		{
			Show(PackContainer.SurveyViewModel);
		}
	}
}
