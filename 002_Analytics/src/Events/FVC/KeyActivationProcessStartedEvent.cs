/*
 * Carries no data; its type alone marks the start of the key activation process.
 */
namespace Analytics.Events.FVC
{
    public class KeyActivationProcessStartedEvent : IEvent
    {
        public KeyActivationProcessStartedEvent()
        {
        }
    }
}
