using System;
using Common.Tools;
using Monetization.ResultHandlers;

namespace Monetization.Wizards.Mega
{
	public interface IPackSaleUiService
	{
		/// <summary>
		/// The survey's OK, after the container closed.
		/// </summary>
		event Action SurveyOkClicked;

		/// <summary>
		/// The survey's close, after the container closed.
		/// </summary>
		event Action SurveyCloseClicked;

		void InitializeViewModels(IOfferResultHandler offerHandler, ICloseHandler closeHandler, IEnterKeyResultHandler enterKeyHandler);
		void ShowOffer();
		void ShowDiscountOffer();
		void ShowEnterKey();
		void ShowReceivedKey(string key);
		void ShowWaitingKey();
		void ShowEnterKeyInstalled(string key);
		void ShowSurveyAfterOffer();
		void ApplyKeyValidationResult(KeyValidationResult keyValidationResult);
		void ExecuteInDisabledKeyEnterContext(Action action);
		void CloseEnterKey();
		void ShowSuccessDialog();
	}
}
