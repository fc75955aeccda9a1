/*
 * Immutable event for the conversion-complete notification, holding only the format string
 * supplied.
 */
namespace Analytics.Events.FVC
{
    public class ConversionCompleteNotificationShowEvent : IEvent
    {
        public string Format { get; }

        public ConversionCompleteNotificationShowEvent(string format)
        {
            Format = format;
        }
    }
}
