namespace Analytics.Events.FVD.PremiumPack
{
    /// <summary>
    ///     Событие о демонстрации окна с пакетом
    /// </summary>
    public class FvdShowOfferEvent : IEvent
    {
        public FvdShowOfferEvent()
        {
        }
    }
}
