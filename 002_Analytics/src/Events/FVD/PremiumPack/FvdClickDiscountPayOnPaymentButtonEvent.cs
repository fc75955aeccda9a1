namespace Analytics.Events.FVD.PremiumPack
{
    /// <summary>
    ///     Событие о нажатии на кнопку перехода на страницу оплаты в окне с пакетом со скидкой
    /// </summary>
    public class FvdClickDiscountPayOnPaymentButtonEvent : IEvent
    {
        public FvdClickDiscountPayOnPaymentButtonEvent(string packName, string paySystem)
        {
            PackName = packName;
            PaySystem = paySystem;
        }

        public string PackName { get; }
        public string PaySystem { get; }
    }
}
