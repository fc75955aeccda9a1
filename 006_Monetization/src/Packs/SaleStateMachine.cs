using System;
using Common.Tools;
using Monetization.Payments;
using Monetization.Wizards;
using Stateless;

namespace Monetization.Packs
{
	/// <summary>
	/// What the selling wizards' state machines share: firing triggers, with an offer or a key for the
	/// triggers that carry one, ignoring a trigger the current state does not take, queueing triggers
	/// fired while a state's events are handled, and raising events through the executor.
	/// </summary>
	public abstract class SaleStateMachine<TState, TTrigger>
	{
		private readonly IExecutor _executor;
		private readonly TState _receivedKeyState;

		protected SaleStateMachine(IExecutor executor, TState initialState, TState receivedKeyState)
		{
			_executor = executor;
			_receivedKeyState = receivedKeyState;
			Machine = new StateMachine<TState, TTrigger>(initialState, FiringMode.Queued);
			Machine.OnUnhandledTrigger((state, trigger) => { });
		}

		protected StateMachine<TState, TTrigger> Machine { get; }

		public TState CurrentState => Machine.State;

		public void Fire(TTrigger trigger)
		{
			Machine.Fire(trigger);
		}

		public void Fire(TTrigger trigger, IOffer offer)
		{
			Machine.Fire(new StateMachine<TState, TTrigger>.TriggerWithParameters<IOffer>(trigger), offer);
		}

		public void Fire(TTrigger trigger, string key)
		{
			Machine.Fire(new StateMachine<TState, TTrigger>.TriggerWithParameters<string>(trigger), key);
		}

		/// <summary>
		/// True while key entry shows a key that was fetched after the payment.
		/// </summary>
		public bool HasKeyBeenActivatedAutomatically()
		{
			return Machine.IsInState(_receivedKeyState);
		}

		protected void RaiseKeyEvent(EventHandler<KeyChangedEventArgs> keyEvent, string key)
		{
			Raise(() => keyEvent?.Invoke(this, new KeyChangedEventArgs(key)));
		}

		protected void Raise(Action raise)
		{
			_executor.Execute(raise);
		}
	}
}
