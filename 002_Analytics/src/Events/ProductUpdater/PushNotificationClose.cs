/*
 * Immutable event for a push notification close, holding its id and variant strings.
 */
namespace Analytics.Events.ProductUpdater
{
    public class PushNotificationClose : IEvent
    {
        public string Id { get; }
        public string Variant { get; }

        public PushNotificationClose(string id, string variant)
        {
            Id = id;
            Variant = variant;
        }
    }
}
