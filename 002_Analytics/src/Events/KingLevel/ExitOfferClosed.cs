/*
 * Exit-offer close event holding the App value passed to its constructor.
 */
namespace Analytics.Events.KingLevel
{
    public class ExitOfferClosed : IEvent
    {
        public App Application { get; }

        public ExitOfferClosed(App application)
        {
            Application = application;
        }
    }
}
