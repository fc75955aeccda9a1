/*
 * Three events about the infinite pack offer: the offer was shown, named by its pack, and clicks
 * on its two PayPal links.
 */
namespace Analytics.Events.FAC
{
    public class InfinitePackShowOfferEvent : IEvent
    {
        public InfinitePackShowOfferEvent(string packName)
        {
            PackName = packName;
        }

        public string PackName { get; }
    }

    public class InfinitePackPayPalOneYearClickEvent : IEvent
    {
    }

    public class InfinitePackPayPalUnlimitedClickEvent : IEvent
    {
    }
}
