/*
 * Immutable event for the remove-branding output form being shown, holding the format string.
 */
namespace Analytics.Events.FVC
{
    public class RemoveBrandingOutputFormShownEvent : IEvent
    {
        public RemoveBrandingOutputFormShownEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
