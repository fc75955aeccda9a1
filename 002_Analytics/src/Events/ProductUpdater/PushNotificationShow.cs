/*
 * Immutable event for a push notification being shown, holding its id and variant strings.
 */
namespace Analytics.Events.ProductUpdater
{
    public class PushNotificationShow : IEvent
    {
        public string Id { get; }
        public string Variant { get; }

        public PushNotificationShow(string id, string variant)
        {
            Id = id;
            Variant = variant;
        }
    }
}
