namespace Analytics.Events.FVD.PremiumPack
{
    /// <summary>
    ///     Событие о демонстрации окна с опцией удаления брендинга
    /// </summary>
    public class FvdShowRemoveBrandingOfferEvent : IEvent
    {
        public FvdShowRemoveBrandingOfferEvent()
        {
        }
    }
}
