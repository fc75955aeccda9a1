using System;
using Monetization.Payments;

namespace Monetization.Wizards.ExitOffer
{
    /// <summary>
    /// The steps of an exit offer sale. Each event tells the wizard which step it entered.
    /// </summary>
    public interface IExitOfferSaleStateMachine
    {
        event EventHandler OfferShow;
        event EventHandler EnterKeyShow;
        event EventHandler EnterReceivedKeyShow;
        event EventHandler WaitingForKeyShow;
        event EventHandler InAppClosed;
        event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;
        event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        event EventHandler EnterKeyTypingClose;
        event EventHandler SuccessDialog;
        event Action OfferDeclined;
        event Action Completed;

        ExitOfferSellingState CurrentState { get; }
        void Fire(ExitOfferStateMachineTrigger trigger);
        void Fire(ExitOfferStateMachineTrigger trigger, IOffer offer);
        void Fire(ExitOfferStateMachineTrigger trigger, string key);

        /// <summary>
        /// True while key entry shows a key that was fetched after the payment.
        /// </summary>
        bool HasKeyBeenActivatedAutomatically();
    }
}
