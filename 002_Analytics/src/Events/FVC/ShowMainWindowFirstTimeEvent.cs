/*
 * Carries no data; its type alone marks the first showing of the main window.
 */
namespace Analytics.Events.FVC
{
    public class ShowMainWindowFirstTimeEvent : IEvent
    {
        public ShowMainWindowFirstTimeEvent()
        {
        }
    }
}
