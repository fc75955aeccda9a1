/*
 * Immutable payment-button event holding pack name, payment system and offer type, plus an
 * optional param id and location.
 */
using System;

namespace Analytics.Events.FVC
{
    public class ClickPaymentButtonEvent : IEvent
    {
        public ClickPaymentButtonEvent(string packName, string paymentSystem, string offerType)
        {
            PackName = packName;
            PaymentSystem = paymentSystem;
            OfferType = offerType;
        }

        public ClickPaymentButtonEvent(string packName, string paymentSystem, string offerType, Guid paramId,
            string location = null )
            : this(packName, paymentSystem, offerType)
        {
            ParamId = paramId;
            Location = location;
        }

        public string PackName { get; }
        public string PaymentSystem { get; }
        public string OfferType { get; }
        /// <summary>
        /// Stays Guid.Empty when the three-argument constructor is used, and Location then stays
        /// null.
        /// </summary>
        public Guid ParamId { get; } = Guid.Empty;
        public string Location { get; }
    }
}
