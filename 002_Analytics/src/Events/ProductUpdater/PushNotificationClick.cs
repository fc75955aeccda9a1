/*
 * Immutable event for a push notification click, holding its id and variant strings.
 */
namespace Analytics.Events.ProductUpdater
{
    public class PushNotificationClick : IEvent
    {
        public string Id { get; }
        public string Variant { get; }

        public PushNotificationClick(string id, string variant)
        {
            Id = id;
            Variant = variant;
        }
    }
}
