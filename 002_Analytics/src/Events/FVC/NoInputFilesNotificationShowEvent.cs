/*
 * Immutable event for the no-input-files notification, holding only the format string supplied.
 */
namespace Analytics.Events.FVC
{
    public class NoInputFilesNotificationShowEvent : IEvent
    {
        public string Format { get; }

        public NoInputFilesNotificationShowEvent(string format)
        {
            Format = format;
        }
    }
}
