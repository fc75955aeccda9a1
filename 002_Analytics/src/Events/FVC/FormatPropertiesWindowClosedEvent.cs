/*
 * Immutable event for the format properties window closing, holding the format string.
 */
namespace Analytics.Events.FVC
{
    public class FormatPropertiesWindowClosedEvent : IEvent
    {
        public FormatPropertiesWindowClosedEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
