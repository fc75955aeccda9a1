/*
 * Immutable event holding the name of the window that lost focus.
 */
namespace Analytics.Events.FVC
{
    public class WindowLostFocusEvent : IEvent
    {
        public WindowLostFocusEvent(string name)
        {
            WindowName = name;
        }

        public string WindowName { get; }
    }
}
