/*
 * Event for a URL added for download. Link validity stays null when not supplied, and the video
 * count defaults to zero.
 */
namespace Analytics.Events.FVD
{
    public class AddUrlToDownloadEvent : IEvent
    {
        public AddUrlToDownloadEvent(string url, bool? isValidLink = null, int videoCount = 0)
        {
            IsValidLink = isValidLink;
            VideoCount = videoCount;
            Url = url;
        }

        public bool? IsValidLink { get; }

        public int VideoCount { get; }

        public string Url { get; }
    }
}
