/*
 * Immutable event pairing a format string with a From string, both stored exactly as passed.
 */
namespace Analytics.Events.FVC
{
    public class ClickConvertToButtonEvent : IEvent
    {
        public string Format { get; }
        public string From { get; }

        public ClickConvertToButtonEvent(string format, string from)
        {
            Format = format;
            From = from;
        }
    }
}
