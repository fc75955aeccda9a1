/*
 * Carries no data; its type alone marks that the insert-key window with a key closed.
 */
namespace Analytics.Events.FVC
{
    public class InsertKeyWindowWithKeyClosedEvent : IEvent
    {
        public InsertKeyWindowWithKeyClosedEvent()
        {
        }
    }
}
