/*
 * Immutable event holding a single flag that tells whether the site id mapping succeeded.
 */
namespace Analytics.Events.ProductUpdater
{
    public class SiteIdMappedEvent : IEvent
    {
        public bool Success { get; }

        public SiteIdMappedEvent(bool success)
        {
            Success = success;
        }
    }
}
