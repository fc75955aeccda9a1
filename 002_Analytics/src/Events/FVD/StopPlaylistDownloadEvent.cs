/*
 * Only the quality is fixed at construction, and the other values are set afterwards. Size here is
 * a double, unlike the long used by StartPlaylistDownloadEvent.
 */
namespace Analytics.Events.FVD
{
    public class StopPlaylistDownloadEvent : IEvent
    {
        public StopPlaylistDownloadEvent(int videoWidth, int videoHeight)
        {
            VideoQuality = string.Format("{0}x{1}", videoWidth, videoHeight);
        }

        public string Format { get; set; }

        public string VideoQuality { get; }

        public double Size { get; set; }

        public string Duration { get; set; }

        public int CountVideo { get; set; }
    }
}
