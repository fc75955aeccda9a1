/*
 * Immutable event holding the error string from a failed payment URL request.
 */
namespace Analytics.Events.FVC
{
    public class PaymentUrlRequestErrorEvent : IEvent
    {
        public PaymentUrlRequestErrorEvent(string error)
        {
            Error = error;
        }

        public string Error { get; }
    }
}
