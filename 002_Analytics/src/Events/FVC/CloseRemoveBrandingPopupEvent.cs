/*
 * Immutable event for closing the remove-branding popup, keeping the format string given.
 */
namespace Analytics.Events.FVC
{
    public class CloseRemoveBrandingPopupEvent : IEvent
    {
        public CloseRemoveBrandingPopupEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
