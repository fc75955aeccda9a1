/*
 * Carries no data; its type alone signals the survey close click.
 */
namespace Analytics.Events.FVC
{
    public class CloseSurveyButtonClickedEvent : IEvent
    {
        public CloseSurveyButtonClickedEvent()
        {
        }
    }
}
