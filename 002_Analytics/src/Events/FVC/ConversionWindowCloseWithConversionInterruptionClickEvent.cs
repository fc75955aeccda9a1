/*
 * Immutable event for a close click that interrupts a conversion, storing the format string passed
 * to it.
 */
namespace Analytics.Events.FVC
{
    public class ConversionWindowCloseWithConversionInterruptionClickEvent : IEvent
    {
        public string Format { get; }

        public ConversionWindowCloseWithConversionInterruptionClickEvent(string format)
        {
            Format = format;
        }
    }
}
