/*
 * Exit-offer PayPal unlimited click event holding the App value passed to its constructor.
 */
namespace Analytics.Events.KingLevel
{
    public class ExitOfferPayPalUnlimitedClickEvent : IEvent
    {
        public App Application { get; }

        public ExitOfferPayPalUnlimitedClickEvent(App application)
        {
            Application = application;
        }
    }
}
