/*
 * Holds an untyped media description, which DravotoAnalyticsSender forwards as the event
 * description.
 */
namespace Analytics.Events.FVC
{
    public class ConvertWithFileEvent : IEvent
    {
        public ConvertWithFileEvent(object mediaDescription)
        {
            MediaDescription = mediaDescription;
        }

        public object MediaDescription { get; }
    }
}
