/*
 * Immutable event for the conversion window's pause click, holding the given format string.
 */
namespace Analytics.Events.FVC
{
    public class ConversionWindowPauseClickEvent : IEvent
    {
        public ConversionWindowPauseClickEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
