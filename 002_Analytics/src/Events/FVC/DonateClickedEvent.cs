/*
 * Carries no data; its type alone signals that the donate option was clicked.
 */
namespace Analytics.Events.FVC
{
    public class DonateClickedEvent : IEvent
    {
        public DonateClickedEvent()
        {
        }
    }
}
