/*
 * Carries no data; its type alone marks the insert-key window with a key.
 */
namespace Analytics.Events.FVC
{
    public class InsertKeyWindowWithKeyEvent : IEvent
    {
        public InsertKeyWindowWithKeyEvent()
        {
        }
    }
}
