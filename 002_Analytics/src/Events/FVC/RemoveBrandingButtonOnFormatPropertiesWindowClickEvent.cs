/*
 * Immutable event for the remove-branding button in the format properties window, holding the
 * format string.
 */
namespace Analytics.Events.FVC
{
    public class RemoveBrandingButtonOnFormatPropertiesWindowClickEvent : IEvent
    {
        public RemoveBrandingButtonOnFormatPropertiesWindowClickEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
