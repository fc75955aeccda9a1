/*
 * Immutable event for a continue click on the remove-branding popup, holding the given format
 * string.
 */
namespace Analytics.Events.FVC
{
    public class ClickContinueOnRemoveBrandingPopupEvent : IEvent
    {
        public ClickContinueOnRemoveBrandingPopupEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}
