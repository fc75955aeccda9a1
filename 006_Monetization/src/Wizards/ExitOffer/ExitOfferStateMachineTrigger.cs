/*
 * Names the inputs passed to the exit offer state machine's three Fire overloads, alone or with an
 * offer or a key. Each may move the machine to another ExitOfferSellingState.
 */
namespace Monetization.Wizards.ExitOffer
{
    public enum ExitOfferStateMachineTrigger
    {
        OfferShow,
        CloseClicked,
        OfferPayPalButtonClicked,
        OfferFastSpringButtonClicked,
        OfferAlreadyHaveKeyClicked,
        UrlOpened,
        SuccessfulPaymentNotDetected,
        KeyAutoActivationShow,
        KeyRetrievedSuccessfully,
        KeyRetrievalFailed,
        EnterKeyTyping,
        EnterKeyAccept,
        EnterKeyGetKey,
        SuccessDialogShow,
        EnterKeyInstalledShow
    }
}
