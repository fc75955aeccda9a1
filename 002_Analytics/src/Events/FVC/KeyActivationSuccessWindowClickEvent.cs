/*
 * Carries no data; its type alone marks a click in the key activation success window.
 */
namespace Analytics.Events.FVC
{
    public class KeyActivationSuccessWindowClickEvent : IEvent
    {
        public KeyActivationSuccessWindowClickEvent()
        {
        }
    }
}
