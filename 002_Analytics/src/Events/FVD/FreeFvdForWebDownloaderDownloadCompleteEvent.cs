/*
 * Carries no data; its type alone marks a completed download in the free web downloader.
 */
namespace Analytics.Events.FVD
{
    public class FreeFvdForWebDownloaderDownloadCompleteEvent : IEvent
    {
        public FreeFvdForWebDownloaderDownloadCompleteEvent()
        {
        }
    }
}
