/*
 * Carries no data; its type alone marks the survey being shown after an offer.
 */
namespace Analytics.Events.FVC
{
    public class ShowSurveyAfterOfferEvent : IEvent
    {
        public ShowSurveyAfterOfferEvent()
        {
        }
    }
}
