namespace Analytics.Events.FVD.PremiumPack
{
    /// <summary>
    ///     Событие о нажатии на кнопку перехода на страницу оплаты в окне с пакетом без скидки
    /// </summary>
    public class FvdClickPayOnPaymentButtonEvent : IEvent
    {
        public FvdClickPayOnPaymentButtonEvent(string packName, string paySystem, string paymentType)
        {
            PackName = packName;
            PaySystem = paySystem;
            PaymentType = paymentType;
        }

        public string PackName { get; }
        public string PaySystem { get; }
        public string PaymentType { get; }
    }
}
