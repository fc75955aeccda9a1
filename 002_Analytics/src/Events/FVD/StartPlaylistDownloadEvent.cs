/*
 * The constructor fixes only the quality, as width x height text. Format, size, duration and video
 * count are set later through their setters and keep their defaults until then.
 */
namespace Analytics.Events.FVD
{
    public class StartPlaylistDownloadEvent : IEvent
    {
        public StartPlaylistDownloadEvent(int width, int height)
        {
            VideoQuality = string.Format("{0}x{1}", width, height);
        }

        public string Format { get; set; }

        public string VideoQuality { get; }

        public long Size { get; set; }

        public string Duration { get; set; }

        public int CountVideo { get; set; }
    }
}
