/*
 * Event for the activation window closing. The application short name is optional and stays null
 * when omitted.
 */
namespace Analytics.Events.FVC
{
    public class CommonActivationWindowClosedEvent : IEvent
    {
        public CommonActivationWindowClosedEvent(string applicationShortName = null)
        {
            ApplicationShortName = applicationShortName;
        }

        public string ApplicationShortName { get; }
    }
}
