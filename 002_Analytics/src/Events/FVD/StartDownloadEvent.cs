/*
 * Immutable download-start event. Its parameters run format, duration, width, height and size, an
 * order that differs from FvdVideoDownloadEvent.
 */
namespace Analytics.Events.FVD
{
    public class StartDownloadEvent : IEvent
    {
        public StartDownloadEvent(string format, string duration, int videoWidth, int videoHeight, long size)
        {
            Format = format;
            Duration = duration;
            // For example, 1280 and 720 become "1280x720"; the separate width and height values
            // are not kept.
            VideoQuality = string.Format("{0}x{1}", videoWidth, videoHeight);
            Size = size;
        }

        public string Format { get; }

        public string Duration { get; }

        public string VideoQuality { get; }

        public long Size { get; }
    }
}
