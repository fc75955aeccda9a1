/*
 * Carries no data; its type alone marks the remove-branding output convert click.
 */
namespace Analytics.Events.FVC
{
    public class RemoveBrandingOutputConvertClickedEvent : IEvent
    {
        public RemoveBrandingOutputConvertClickedEvent()
        {
        }
    }
}
