/*
 * Carries no data; its type alone marks a successful parse.
 */
namespace Analytics.Events.FVD
{
    public class YoutubeParsingSucceedEvent : IEvent
    {
        public YoutubeParsingSucceedEvent()
        {
        }
    }
}
