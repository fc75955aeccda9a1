/*
 * Holds the pasted URL, which DravotoAnalyticsSender sends as the description.
 */
namespace Analytics.Events.FVD
{
    public class PasteUrlEvent : IEvent
    {
        public PasteUrlEvent(string url)
        {
            Url = url;
        }

        public string Url { get; }
    }
}
