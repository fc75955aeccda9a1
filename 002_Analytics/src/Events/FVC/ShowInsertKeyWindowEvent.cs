/*
 * Carries no data; its type alone marks the insert-key window being shown.
 */
namespace Analytics.Events.FVC
{
    public class ShowInsertKeyWindowEvent : IEvent
    {
        public ShowInsertKeyWindowEvent()
        {
        }
    }
}
