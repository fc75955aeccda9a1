/*
 * Immutable event holding the URL whose parsing failed and the error message that came with it.
 */
namespace Analytics.Events.FVD
{
    public class YoutubeParsingFailedEvent : IEvent
    {
        public YoutubeParsingFailedEvent(string errorUrl, string errorMessage)
        {
            ErrorUrl = errorUrl;
            ErrorMessage = errorMessage;
        }

        public string ErrorUrl { get; }

        public string ErrorMessage { get; }
    }
}
