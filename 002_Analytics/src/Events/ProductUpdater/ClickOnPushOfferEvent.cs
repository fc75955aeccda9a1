/*
 * Carries no data; its type alone marks a click on the push offer.
 */
namespace Analytics.Events.ProductUpdater
{
    public class ClickOnPushOfferEvent : IEvent
    {
        public ClickOnPushOfferEvent()
        {
        }
    }
}
