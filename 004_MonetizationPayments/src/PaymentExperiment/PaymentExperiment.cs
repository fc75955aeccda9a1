namespace Monetization.Payments.PaymentExperiment
{
    /// <summary>
    /// The payment experiment a payment takes part in, as the experiment providers return it.
    /// </summary>
    public class PaymentExperiment
    {
    }
}
