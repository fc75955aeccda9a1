/*
 * Immutable event for the conversion window being shown, holding the format string.
 */
namespace Analytics.Events.FVC
{
    public class ConversionWindowShowEvent : IEvent
    {
        public string Format { get; }

        public ConversionWindowShowEvent(string format)
        {
            Format = format;
        }
    }
}
