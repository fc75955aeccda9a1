/*
 * Immutable event for the survey OK click, keeping the selected variant string as given.
 */
namespace Analytics.Events.FVC
{
    public class OkSurveyButtonClickedEvent : IEvent
    {
        public OkSurveyButtonClickedEvent(string selectedVariant)
        {
            SelectedVariant = selectedVariant;
        }

        public string SelectedVariant { get; }
    }
}
