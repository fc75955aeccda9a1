/*
 * Carries no data; its type alone marks closing the push offer by its cross.
 */
namespace Analytics.Events.ProductUpdater
{
    public class CloseByCrossPushOfferEvent : IEvent
    {
        public CloseByCrossPushOfferEvent()
        {
        }
    }
}
