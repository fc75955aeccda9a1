/*
 * Carries no data; its type alone marks the free web downloader application launching.
 */
namespace Analytics.Events.FVD
{
    public class FreeFvdForWebDownloaderApplicationLaunchEvent : IEvent
    {
        public FreeFvdForWebDownloaderApplicationLaunchEvent()
        {
        }
    }
}
