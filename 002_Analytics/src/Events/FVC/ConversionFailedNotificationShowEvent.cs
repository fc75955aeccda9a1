/*
 * Immutable event for the conversion-failed notification, holding only the format string supplied.
 */
namespace Analytics.Events.FVC
{
    public class ConversionFailedNotificationShowEvent : IEvent
    {
        public ConversionFailedNotificationShowEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
