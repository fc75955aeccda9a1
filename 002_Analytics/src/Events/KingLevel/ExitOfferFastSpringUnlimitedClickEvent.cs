/*
 * Exit-offer FastSpring unlimited click event holding the App value passed to its constructor.
 */
namespace Analytics.Events.KingLevel
{
    public class ExitOfferFastSpringUnlimitedClickEvent : IEvent
    {
        public App Application { get; }

        public ExitOfferFastSpringUnlimitedClickEvent(App application)
        {
            Application = application;
        }
    }
}
