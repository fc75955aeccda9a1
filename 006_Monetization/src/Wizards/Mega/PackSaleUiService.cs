using System;
using Common.DravotoDialogs;
using Common.Services;
using Monetization.ResultHandlers;
using Monetization.Services.SuperSale;
using Monetization.ViewModels;

namespace Monetization.Wizards.Mega
{
	/// <summary>
	/// Works as the super sale's UI service does, in a PackStateViewModel that also holds the discount
	/// offer, the waiting for a fetched key and the survey. The discount offer pays and takes keys as
	/// the offers do, and its own close goes to the close handler. The survey's OK and close close the
	/// container.
	/// </summary>
	public class PackSaleUiService : FvcSuperSalePackUiService, IPackSaleUiService, IPackSaleUiServiceSpy
	{
		private readonly PackViewModelsFactory _viewModelsFactory;
		private readonly INavigator _navigator;

		public PackSaleUiService(PackViewModelsFactory viewModelsFactory, INavigator navigator,
			INotifyDialogShower notifyDialogShower)
			: base(viewModelsFactory, navigator, notifyDialogShower)
		{
			_viewModelsFactory = viewModelsFactory;
			_navigator = navigator;
		}

		public event Action SurveyOkClicked;
		public event Action SurveyCloseClicked;

		PackStateViewModel IPackSaleUiServiceSpy.ContainerViewModel => Container;

		private PackStateViewModel Container => (PackStateViewModel)ContainerViewModel;

		public void InitializeViewModels(IOfferResultHandler offerHandler, ICloseHandler closeHandler, IEnterKeyResultHandler enterKeyHandler)
		{
			InitializeViewModels(offerHandler, enterKeyHandler);

			var discountOffer = _viewModelsFactory.CreateDiscountOfferViewModel();
			discountOffer.OnPayPalButtonClicked += offerHandler.HandlePayWithPayPal;
			discountOffer.OnPayWithCardButtonClicked += offerHandler.HandlePayWithCard;
			discountOffer.OnAlreadyHaveKeyButtonClicked += offerHandler.HandleAlreadyHaveKey;
			discountOffer.OnCloseButtonClicked += closeHandler.HandleClose;
			Container.DiscountOfferViewModel = discountOffer;
			Container.WaitingKeyViewModel = _viewModelsFactory.CreateWaitingKeyViewModel();

			Container.SurveyViewModel = _viewModelsFactory.CreateSurveyViewModel();
			Container.SurveyViewModel.OnOkClicked += () =>
			{
				CloseEnterKey();
				SurveyOkClicked?.Invoke();
			};
			Container.SurveyViewModel.OnCloseClicked += () =>
			{
				CloseEnterKey();
				SurveyCloseClicked?.Invoke();
			};
		}

		public void ShowDiscountOffer()
		{
			Show(Container.DiscountOfferViewModel);
		}

		public void ShowWaitingKey()
		{
			Show(Container.WaitingKeyViewModel);
		}

		public void ShowSurveyAfterOffer()
		{
			Show(Container.SurveyViewModel);
		}

		/// <summary>
		/// Key entry with the fetched key in it, which is checked like a typed one.
		/// </summary>
		public void ShowReceivedKey(string key)
		{
			ShowEnterKey();
			Container.EnterKeyViewModel.Key = key;
		}

		private void Show(IViewModelWithVisibility viewModel)
		{
			EnsureInitialized();

			Container.SwitchTo(viewModel);
			EnsureContainerViewVisible();
		}
	}
}
