/*
 * Launch event carrying the short application name and the version string. The constructor takes
 * the name first and the version second.
 */
namespace Analytics.Events.FVD
{
    public class FvdApplicationLaunchEvent : IEvent
    {
        public FvdApplicationLaunchEvent(string shortAppName, string appVersion)
        {
            AppVersion = appVersion;
            ShortAppName = shortAppName;
        }

        public string AppVersion { get; }

        public string ShortAppName { get; }
    }
}
