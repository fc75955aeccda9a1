/*
 * Drives an exit offer sale through the queued Stateless machine it inherits from
 * SaleStateMachine, which ignores any trigger the current step does not accept. The wizard fires
 * triggers, some carrying the chosen offer or the typed key, and each step's entry handler raises
 * the matching event through the executor. Payment leads either straight to key entry or, for the
 * card when InAppClosed has a listener, to a step where the wizard reports whether the payment
 * went through. Every path ends in Completed, which accepts no trigger.
 */
using System;
using Common.Tools;
using Monetization.Payments;
using Monetization.Wizards;
using Monetization.Wizards.ExitOffer;
using State = Monetization.Wizards.ExitOffer.ExitOfferSellingState;
using Trigger = Monetization.Wizards.ExitOffer.ExitOfferStateMachineTrigger;

namespace Monetization.Packs.ExitOffer
{
	/// <summary>
	/// The steps of an exit offer sale; entering a step raises its event. After a card payment the
	/// in-app window's closing is handled when the wizard listens to InAppClosed; otherwise key entry
	/// follows, as after PayPal.
	/// </summary>
	public class ExitOfferSaleStateMachine : SaleStateMachine<State, Trigger>, IExitOfferSaleStateMachine
	{
		/// <summary>
		/// The sale starts in Initial, and EnterReceivedKey is the step that
		/// HasKeyBeenActivatedAutomatically tests.
		/// </summary>
		public ExitOfferSaleStateMachine(IExecutor executor)
			: base(executor, State.Initial, State.EnterReceivedKey)
		{
			// Registers the triggers that carry an offer or a key, so that OnEntryFrom and
			// InternalTransition hand the argument given to Fire on to the events.
			var payPalClicked = Machine.SetTriggerParameters<IOffer>(Trigger.OfferPayPalButtonClicked);
			var cardClicked = Machine.SetTriggerParameters<IOffer>(Trigger.OfferFastSpringButtonClicked);
			var keyTyped = Machine.SetTriggerParameters<string>(Trigger.EnterKeyTyping);
			var keyAccepted = Machine.SetTriggerParameters<string>(Trigger.EnterKeyAccept);
			var installedKeyShown = Machine.SetTriggerParameters<string>(Trigger.EnterKeyInstalledShow);

			// Initial leads either to the offer or straight to showing an installed key.
			Machine.Configure(State.Initial)
				.Permit(Trigger.OfferShow, State.Offer)
				.Permit(Trigger.EnterKeyInstalledShow, State.EnterKeyInstalled);
			// A close from the offer ends the sale, and Completed then reports the offer as
			// declined.
			Machine.Configure(State.Offer)
				.OnEntry(() => Raise(() => OfferShow?.Invoke(this, EventArgs.Empty)))
				.Permit(Trigger.OfferPayPalButtonClicked, State.UrlPayPalOpening)
				.Permit(Trigger.OfferFastSpringButtonClicked, State.UrlFastspringOpening)
				.Permit(Trigger.OfferAlreadyHaveKeyClicked, State.EnterKey)
				.Permit(Trigger.CloseClicked, State.Completed);
			Machine.Configure(State.UrlPayPalOpening)
				.OnEntryFrom(payPalClicked, offer => Raise(() => UrlPayPalOpening?.Invoke(this, new OfferAcceptedEventArgs(offer))))
				.Permit(Trigger.UrlOpened, State.EnterKey);
			// The next step is chosen when UrlOpened fires, not when the step is configured, so a
			// listener added later still counts.
			Machine.Configure(State.UrlFastspringOpening)
				.OnEntryFrom(cardClicked, offer => Raise(() => UrlFastspringOpening?.Invoke(this, new OfferAcceptedEventArgs(offer))))
				.PermitDynamic(Trigger.UrlOpened, () => InAppClosed != null ? State.InAppClosed : State.EnterKey);
			// The wizard reports the card payment's outcome here. When no payment is found, the
			// sale returns to the offer, which raises OfferShow again.
			Machine.Configure(State.InAppClosed)
				.OnEntry(() => Raise(() => InAppClosed?.Invoke(this, EventArgs.Empty)))
				.Permit(Trigger.KeyRetrievedSuccessfully, State.EnterReceivedKey)
				.Permit(Trigger.KeyAutoActivationShow, State.WaitingForKey)
				.Permit(Trigger.SuccessfulPaymentNotDetected, State.Offer)
				.Permit(Trigger.CloseClicked, State.Completed);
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
			// without running the step's entry again.
			Machine.Configure(State.EnterKeyTyping)
				.OnEntryFrom(keyTyped, key => RaiseKeyEvent(EnterKeyTyping, key))
				.InternalTransition(keyTyped, (key, transition) => RaiseKeyEvent(EnterKeyTyping, key))
				.Permit(Trigger.EnterKeyAccept, State.KeyAccepted)
				.Permit(Trigger.EnterKeyGetKey, State.Offer)
				.Permit(Trigger.CloseClicked, State.Completed);
			// Typing here is internal too, so the step, and with it
			// HasKeyBeenActivatedAutomatically, stays the same while the fetched key is edited.
			// EnterKeyGetKey is not accepted here and is ignored.
			Machine.Configure(State.EnterReceivedKey)
				.OnEntry(() => Raise(() => EnterReceivedKeyShow?.Invoke(this, EventArgs.Empty)))
				.InternalTransition(keyTyped, (key, transition) => RaiseKeyEvent(EnterKeyTyping, key))
				.Permit(Trigger.EnterKeyAccept, State.KeyAccepted)
				.Permit(Trigger.CloseClicked, State.Completed);
			// Only SuccessDialogShow leaves this step; a close here is ignored.
			Machine.Configure(State.KeyAccepted)
				.OnEntryFrom(keyAccepted, key => RaiseKeyEvent(EnterKeyAccept, key))
				.Permit(Trigger.SuccessDialogShow, State.Completed);
			// Reached only from Initial, and a close is its only way out.
			Machine.Configure(State.EnterKeyInstalled)
				.OnEntryFrom(installedKeyShown, key => RaiseKeyEvent(EnterKeyInstalled, key))
				.Permit(Trigger.CloseClicked, State.Completed);
			// Closing the offer declines it; closing key entry after a key was typed or received
			// reports that; an accepted key's success dialog comes before the completion.
			Machine.Configure(State.Completed)
				.OnEntry(transition => Raise(() =>
				{
					// A close from InAppClosed, WaitingForKey or EnterKey does not count as a
					// decline.
					if (transition.Source == State.Offer)
					{
						OfferDeclined?.Invoke();
					}

					if (transition.Source == State.EnterKeyTyping || transition.Source == State.EnterReceivedKey)
					{
						EnterKeyTypingClose?.Invoke(this, EventArgs.Empty);
					}

					// Only KeyAccepted accepts SuccessDialogShow, so SuccessDialog always follows
					// an accepted key.
					if (transition.Trigger == Trigger.SuccessDialogShow)
					{
						SuccessDialog?.Invoke(this, EventArgs.Empty);
					}

					// All of these run inside one executor call, so Completed is raised last.
					Completed?.Invoke();
				}));
		}

		/// <summary>
		/// Listeners attach after construction. For InAppClosed this matters, because the step
		/// chosen on UrlOpened depends on whether it has one.
		/// </summary>
		public event EventHandler OfferShow;
		public event EventHandler EnterKeyShow;
		public event EventHandler EnterReceivedKeyShow;
		public event EventHandler WaitingForKeyShow;
		public event EventHandler InAppClosed;
		public event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;
		public event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
		public event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
		public event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
		public event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
		public event EventHandler EnterKeyTypingClose;
		public event EventHandler SuccessDialog;
		public event Action OfferDeclined;
		public event Action Completed;
	}
}
