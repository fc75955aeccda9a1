/*
 * Download event with size, format, duration and a quality string. Duration and quality keep
 * public setters, so they can be replaced after construction.
 */
namespace Analytics.Events.FVD
{
    public class FvdVideoDownloadEvent : IEvent
    {
        public FvdVideoDownloadEvent(long size, string format, int videoWidth, int videoHeight, string duration)
        {
            Size = size;
            Format = format;
            // Width and height are joined with an x, so 1920 and 1080 give "1920x1080".
            VideoQuality = string.Format("{0}x{1}", videoWidth, videoHeight);
            Duration = duration;
        }

        public long Size { get; }

        public string Format { get; }

        public string Duration { get; set; }

        public string VideoQuality { get; set; }
    }
}
