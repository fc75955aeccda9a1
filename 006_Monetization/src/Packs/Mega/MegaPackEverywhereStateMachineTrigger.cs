/*
 * Triggers of the mega pack sale. The offer clicks carry an offer, and key typing, key accept and
 * installed-key show carry a key when fired.
 */
namespace Monetization.Packs.Mega
{
	public enum MegaPackEverywhereStateMachineTrigger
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
		EnterKeyInstalledShow,
		SurveyOkClicked,
		ContinueSurveyHandling
	}
}
