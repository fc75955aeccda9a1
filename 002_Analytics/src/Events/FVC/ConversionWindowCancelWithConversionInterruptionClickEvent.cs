/*
 * Immutable event for a cancel click that interrupts a conversion, storing the format string
 * passed to it.
 */
namespace Analytics.Events.FVC
{
    public class ConversionWindowCancelWithConversionInterruptionClickEvent : IEvent
    {
        public ConversionWindowCancelWithConversionInterruptionClickEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
