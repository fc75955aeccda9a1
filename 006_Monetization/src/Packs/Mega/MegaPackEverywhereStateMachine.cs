/*
 * Drives a mega pack sale through the shared queued Stateless machine. The wizard fires triggers,
 * some carrying an offer or a key, and each step's entry raises its event through the executor.
 * The caller chooses the first step. Unlike the exit offer, closing the offer does not end the
 * sale: it moves to the discount offer and then to the survey. The payment events report whether
 * the discount offer was the one accepted, and a card payment always goes on to InAppClosed.
 */
using System;
using Common.Tools;
using Monetization.Payments;
using Monetization.Wizards;
using State = Monetization.Packs.Mega.MegaPackEverywhereSellingState;
using Trigger = Monetization.Packs.Mega.MegaPackEverywhereStateMachineTrigger;

namespace Monetization.Packs.Mega
{
	/// <summary>
	/// The steps of a mega pack sale; entering a step raises its event. Closing the offer leads to the
	/// discount offer, closing that to the survey, and the survey ends the sale.
	/// </summary>
	public class MegaPackEverywhereStateMachine : SaleStateMachine<State, Trigger>, IMegaPackEverywhereStateMachine
	{
		/// <summary>
		/// EnterReceivedKey is the step that HasKeyBeenActivatedAutomatically tests. The first step
		/// can be any state, and one with no configuration ignores every trigger.
		/// </summary>
		public MegaPackEverywhereStateMachine(IExecutor executor, State initialState)
			: base(executor, initialState, State.EnterReceivedKey)
		{
			// Registers the triggers that carry an offer or a key, so that entry handlers and
			// internal transitions receive the argument given to Fire.
			var payPalClicked = Machine.SetTriggerParameters<IOffer>(Trigger.OfferPayPalButtonClicked);
			var cardClicked = Machine.SetTriggerParameters<IOffer>(Trigger.OfferFastSpringButtonClicked);
			var keyTyped = Machine.SetTriggerParameters<string>(Trigger.EnterKeyTyping);
			var keyAccepted = Machine.SetTriggerParameters<string>(Trigger.EnterKeyAccept);
			var installedKeyShown = Machine.SetTriggerParameters<string>(Trigger.EnterKeyInstalledShow);

			Machine.Configure(State.Initial)
				.Permit(Trigger.OfferShow, State.Offer)
				.Permit(Trigger.EnterKeyInstalledShow, State.EnterKeyInstalled);
			Machine.Configure(State.Offer)
				.OnEntry(() => Raise(() => OfferShow?.Invoke(this, EventArgs.Empty)))
				.Permit(Trigger.OfferPayPalButtonClicked, State.UrlPayPalOpening)
				.Permit(Trigger.OfferFastSpringButtonClicked, State.UrlFastspringOpening)
				.Permit(Trigger.OfferAlreadyHaveKeyClicked, State.EnterKey)
				.Permit(Trigger.CloseClicked, State.DiscountOffer);
			// The discount offer takes the same buttons as the offer, but closing it moves on to
			// the survey.
			Machine.Configure(State.DiscountOffer)
				.OnEntry(() => Raise(() => DiscountOfferShow?.Invoke(this, EventArgs.Empty)))
				.Permit(Trigger.OfferPayPalButtonClicked, State.UrlPayPalOpening)
				.Permit(Trigger.OfferFastSpringButtonClicked, State.UrlFastspringOpening)
				.Permit(Trigger.OfferAlreadyHaveKeyClicked, State.EnterKey)
				.Permit(Trigger.CloseClicked, State.SurveyAfterOffer);
			// The bool is true only when payment starts from the discount offer; for example,
			// PayPal clicked on the first offer passes false.
			Machine.Configure(State.UrlPayPalOpening)
				.OnEntryFrom(payPalClicked, (offer, transition) => Raise(() =>
					UrlPayPalOpening?.Invoke(new OfferAcceptedEventArgs(offer), transition.Source == State.DiscountOffer)))
				.Permit(Trigger.UrlOpened, State.EnterKey);
			// UrlOpened always leads to InAppClosed, with or without a listener; OfferShow returns
			// to the offer and raises OfferShow again.
			Machine.Configure(State.UrlFastspringOpening)
				.OnEntryFrom(cardClicked, (offer, transition) => Raise(() =>
					UrlFastspringOpening?.Invoke(new OfferAcceptedEventArgs(offer), transition.Source == State.DiscountOffer)))
				.Permit(Trigger.UrlOpened, State.InAppClosed)
				.Permit(Trigger.OfferShow, State.Offer);
			// There is no close here, so a close while the outcome is pending is ignored. When no
			// payment is found, the sale returns to the first offer, not to the discount offer.
			Machine.Configure(State.InAppClosed)
				.OnEntry(() => Raise(() => InAppClosed?.Invoke(this, EventArgs.Empty)))
				.Permit(Trigger.KeyRetrievedSuccessfully, State.EnterReceivedKey)
				.Permit(Trigger.KeyAutoActivationShow, State.WaitingForKey)
				.Permit(Trigger.SuccessfulPaymentNotDetected, State.Offer);
			// A failed key fetch falls back to manual key entry.
			Machine.Configure(State.WaitingForKey)
				.OnEntry(() => Raise(() => WaitingForKeyShow?.Invoke(this, EventArgs.Empty)))
				.Permit(Trigger.KeyRetrievedSuccessfully, State.EnterReceivedKey)
				.Permit(Trigger.KeyRetrievalFailed, State.EnterKey)
				.Permit(Trigger.CloseClicked, State.Completed);
			Machine.Configure(State.EnterKey)
				.OnEntry(() => Raise(() => EnterKeyShow?.Invoke(this, EventArgs.Empty)))
				.Permit(Trigger.EnterKeyTyping, State.EnterKeyTyping)
				.Permit(Trigger.EnterKeyAccept, State.KeyAccepted)
				.Permit(Trigger.EnterKeyGetKey, State.Offer)
				.Permit(Trigger.CloseClicked, State.Completed);
			// More typing is an internal transition, so EnterKeyTyping is raised for each change
			// without entering the step again.
			Machine.Configure(State.EnterKeyTyping)
				.OnEntryFrom(keyTyped, key => RaiseKeyEvent(EnterKeyTyping, key))
				.InternalTransition(keyTyped, (key, transition) => RaiseKeyEvent(EnterKeyTyping, key))
				.Permit(Trigger.EnterKeyAccept, State.KeyAccepted)
				.Permit(Trigger.EnterKeyGetKey, State.Offer)
				.Permit(Trigger.CloseClicked, State.Completed);
			// Typing keeps the step, so HasKeyBeenActivatedAutomatically stays true while the
			// fetched key is edited. EnterKeyGetKey is ignored here.
			Machine.Configure(State.EnterReceivedKey)
				.OnEntry(() => Raise(() => EnterReceivedKeyShow?.Invoke(this, EventArgs.Empty)))
				.InternalTransition(keyTyped, (key, transition) => RaiseKeyEvent(EnterKeyTyping, key))
				.Permit(Trigger.EnterKeyAccept, State.KeyAccepted)
				.Permit(Trigger.CloseClicked, State.Completed);
			// Only SuccessDialogShow leaves this step; a close is ignored.
			Machine.Configure(State.KeyAccepted)
				.OnEntryFrom(keyAccepted, key => RaiseKeyEvent(EnterKeyAccept, key))
				.Permit(Trigger.SuccessDialogShow, State.Completed);
			// Reached only from Initial, and a close is its only way out.
			Machine.Configure(State.EnterKeyInstalled)
				.OnEntryFrom(installedKeyShown, key => RaiseKeyEvent(EnterKeyInstalled, key))
				.Permit(Trigger.CloseClicked, State.Completed);
			// OK, ContinueSurveyHandling and a close all end the sale the same way.
			Machine.Configure(State.SurveyAfterOffer)
				.OnEntry(() => Raise(() => SurveyShow?.Invoke(this, EventArgs.Empty)))
				.Permit(Trigger.SurveyOkClicked, State.Completed)
				.Permit(Trigger.ContinueSurveyHandling, State.Completed)
				.Permit(Trigger.CloseClicked, State.Completed);
			// Closing key entry after a key was typed or received reports that; an accepted key's
			// success dialog comes before the completion.
			Machine.Configure(State.Completed)
				.OnEntry(transition => Raise(() =>
				{
					// There is no decline event, since closing the offer goes to the discount
					// offer rather than to Completed.
					if (transition.Source == State.EnterKeyTyping || transition.Source == State.EnterReceivedKey)
					{
						EnterKeyTypingClose?.Invoke(this, EventArgs.Empty);
					}

					if (transition.Trigger == Trigger.SuccessDialogShow)
					{
						SuccessDialog?.Invoke(this, EventArgs.Empty);
					}

					// Raised last, inside the same executor call as the events before it.
					Completed?.Invoke();
				}));
		}

		/// <summary>
		/// Listeners attach after construction, and every event is raised through the executor
		/// given to the constructor.
		/// </summary>
		public event EventHandler OfferShow;
		public event EventHandler DiscountOfferShow;
		public event EventHandler EnterKeyShow;
		public event EventHandler EnterReceivedKeyShow;
		public event EventHandler WaitingForKeyShow;
		public event EventHandler InAppClosed;
		public event Action<OfferAcceptedEventArgs, bool> UrlPayPalOpening;
		public event Action<OfferAcceptedEventArgs, bool> UrlFastspringOpening;
		public event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
		public event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
		public event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
		public event EventHandler EnterKeyTypingClose;
		public event EventHandler SuccessDialog;
		public event EventHandler SurveyShow;
		public event Action Completed;
	}
}
