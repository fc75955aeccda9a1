/*
 * Carries no data; its type alone marks the free web downloader application closing.
 */
namespace Analytics.Events.FVD
{
    public class FreeFvdForWebDownloaderApplicationCloseEvent : IEvent
    {
        public FreeFvdForWebDownloaderApplicationCloseEvent()
        {
        }
    }
}
