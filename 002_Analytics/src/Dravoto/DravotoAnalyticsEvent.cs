/*
 * Holds one record made of a user id, an event type and an untyped description. It serialises
 * itself with Json.NET under the keys named in its JsonProperty attributes.
 */
using Newtonsoft.Json;

namespace Analytics.Dravoto
{
    public class DravotoAnalyticsEvent
    {
        [JsonProperty("user_guid")]
        public string UserId { get; }

        [JsonProperty("event_type")]
        public string EventType { get; }

        [JsonProperty("event_description")]
        public object Description { get; }

        public DravotoAnalyticsEvent(string userId, string eventType, object description)
        {
            UserId = userId;
            EventType = eventType;
            Description = description;
        }

        public string ToJson()
        {
            // Null members are left out, so a null description produces no event_description key
            // at all.
            return JsonConvert.SerializeObject(this, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            });
        }
    }
}
