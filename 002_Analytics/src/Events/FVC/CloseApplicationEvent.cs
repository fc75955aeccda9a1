/*
 * Carries no data; its type alone signals that the application closed.
 */
namespace Analytics.Events.FVC
{
    public class CloseApplicationEvent : IEvent
    {
        public CloseApplicationEvent()
        {
        }
    }
}
