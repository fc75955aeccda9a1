/*
 * Immutable event for the convert button in the format properties window, holding the format
 * string.
 */
namespace Analytics.Events.FVC
{
    public class ConvertButtonOnFormatPropertiesWindowClickEvent : IEvent
    {
        public ConvertButtonOnFormatPropertiesWindowClickEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
