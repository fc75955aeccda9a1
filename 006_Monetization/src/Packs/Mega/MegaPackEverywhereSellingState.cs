/*
 * The steps of a mega pack sale. The caller picks the first step, and Completed accepts no
 * trigger.
 */
namespace Monetization.Packs.Mega
{
	public enum MegaPackEverywhereSellingState
	{
		Initial,
		Offer,
		DiscountOffer,
		UrlPayPalOpening,
		UrlFastspringOpening,
		InAppClosed,
		WaitingForKey,
		EnterReceivedKey,
		EnterKey,
		EnterKeyTyping,
		KeyAccepted,
		EnterKeyInstalled,
		SurveyAfterOffer,
		Completed
	}
}
