using System;
using Monetization.Payments;
using Monetization.Wizards;

namespace Monetization.Packs.Mega
{
	/// <summary>
	/// The steps of a mega pack sale. Each event tells the wizard which step it entered; the payment
	/// events also tell whether the offer was the discount offer.
	/// </summary>
	public interface IMegaPackEverywhereStateMachine
	{
		event EventHandler OfferShow;
		event EventHandler DiscountOfferShow;
		event EventHandler EnterKeyShow;
		event EventHandler EnterReceivedKeyShow;
		event EventHandler WaitingForKeyShow;
		event EventHandler InAppClosed;
		event Action<OfferAcceptedEventArgs, bool> UrlPayPalOpening;
		event Action<OfferAcceptedEventArgs, bool> UrlFastspringOpening;
		event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
		event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
		event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
		event EventHandler EnterKeyTypingClose;
		event EventHandler SuccessDialog;
		event EventHandler SurveyShow;
		event Action Completed;

		MegaPackEverywhereSellingState CurrentState { get; }
		void Fire(MegaPackEverywhereStateMachineTrigger trigger);
		void Fire(MegaPackEverywhereStateMachineTrigger trigger, IOffer offer);
		void Fire(MegaPackEverywhereStateMachineTrigger trigger, string key);

		/// <summary>
		/// True while key entry shows a key that was fetched after the payment.
		/// </summary>
		bool HasKeyBeenActivatedAutomatically();
	}
}
