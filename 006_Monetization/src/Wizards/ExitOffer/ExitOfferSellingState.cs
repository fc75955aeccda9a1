/*
 * Lists the states of an exit offer sale, as the state machine's CurrentState and the wizard spy
 * report them.
 */
namespace Monetization.Wizards.ExitOffer
{
    public enum ExitOfferSellingState
    {
        Initial,
        Offer,
        UrlPayPalOpening,
        UrlFastspringOpening,
        InAppClosed,
        WaitingForKey,
        EnterReceivedKey,
        EnterKey,
        EnterKeyTyping,
        KeyAccepted,
        EnterKeyInstalled,
        Completed
    }
}
