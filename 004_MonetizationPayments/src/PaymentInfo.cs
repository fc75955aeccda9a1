/*
 * Ties an offer to the payment session it is bought in, with an optional text naming the purchase
 * form it came from; that text is null when not given.
 */
using System;

namespace Monetization.Payments
{
    public class PaymentInfo : IPaymentInfo
    {
        public PaymentInfo(Guid paymentSessionId, IOffer offer, string purchaseFormSource = null)
        {
            PaymentSessionId = paymentSessionId;
            Offer = offer;
            PurchaseFormSource = purchaseFormSource;
        }

        public Guid PaymentSessionId { get; }
        public IOffer Offer { get; }
        public string PurchaseFormSource { get; }
    }
}
