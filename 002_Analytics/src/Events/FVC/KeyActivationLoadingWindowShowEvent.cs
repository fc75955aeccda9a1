/*
 * Carries no data; its type alone marks the key activation loading window being shown.
 */
namespace Analytics.Events.FVC
{
    public class KeyActivationLoadingWindowShowEvent : IEvent
    {
        public KeyActivationLoadingWindowShowEvent()
        {
        }
    }
}
