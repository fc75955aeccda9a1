namespace Monetization.Payments.DefaultPaymentUriProviders
{
    /// <summary>
    /// What a payment link is asked for: the store's product name, the price to charge, the buyer's
    /// country and the referrer that carries the payment session.
    /// </summary>
    public class PaymentQueryParametersModel
    {
        public string ProductName { get; set; }
        public string Price { get; set; }
        public string Country { get; set; }
        public string Referrer { get; set; }
    }
}
