/*
 * Immutable event for the remove-branding click inside the popup, holding only the format string
 * passed in.
 */
namespace Analytics.Events.FVC
{
    public class ClickRemoveBrandingOnRemoveBrandingPopupEvent : IEvent
    {
        public ClickRemoveBrandingOnRemoveBrandingPopupEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
