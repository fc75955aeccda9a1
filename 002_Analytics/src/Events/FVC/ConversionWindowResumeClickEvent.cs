/*
 * Immutable event for the conversion window's resume click, holding the given format string.
 */
namespace Analytics.Events.FVC
{
    public class ConversionWindowResumeClickEvent : IEvent
    {
        public ConversionWindowResumeClickEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
