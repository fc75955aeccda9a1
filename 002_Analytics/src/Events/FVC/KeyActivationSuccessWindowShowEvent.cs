/*
 * Carries no data; its type alone marks the key activation success window being shown.
 */
namespace Analytics.Events.FVC
{
    public class KeyActivationSuccessWindowShowEvent : IEvent
    {
        public KeyActivationSuccessWindowShowEvent()
        {
        }
    }
}
