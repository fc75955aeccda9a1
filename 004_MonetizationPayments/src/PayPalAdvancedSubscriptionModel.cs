namespace Monetization.Payments
{
    /// <summary>
    /// A PayPal subscription whose first period is priced apart: FirstPaymentPrice for
    /// FirstPeriodLength units of FirstPeriodTimeUnit ("D", "W", "M" or "Y"), then AfterPaymentPrice
    /// for every later period.
    /// </summary>
    public class PayPalAdvancedSubscriptionModel
    {
        public decimal FirstPaymentPrice { get; set; }
        public int FirstPeriodLength { get; set; }
        public string FirstPeriodTimeUnit { get; set; }
        public decimal AfterPaymentPrice { get; set; }
    }
}
