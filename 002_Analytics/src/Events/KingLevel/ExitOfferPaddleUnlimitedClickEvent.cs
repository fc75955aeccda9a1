/*
 * Exit-offer Paddle unlimited click event holding the App value passed to its constructor.
 */
namespace Analytics.Events.KingLevel
{
    public class ExitOfferPaddleUnlimitedClickEvent : IEvent
    {
        public App Application { get; }

        public ExitOfferPaddleUnlimitedClickEvent(App application)
        {
            Application = application;
        }
    }
}
