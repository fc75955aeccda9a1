/*
 * Immutable event for the format properties window being shown, holding the format string.
 */
namespace Analytics.Events.FVC
{
    public class FormatPropertiesWindowShownEvent : IEvent
    {
        public FormatPropertiesWindowShownEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
