/*
 * Exit-offer open event holding the App value passed to its constructor.
 */
namespace Analytics.Events.KingLevel
{
    public class ExitOfferOpened : IEvent
    {
        public App Application { get; }

        public ExitOfferOpened(App application)
        {
            Application = application;
        }
    }
}
