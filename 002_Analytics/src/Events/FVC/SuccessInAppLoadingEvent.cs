/*
 * Records a successful in-app load with pack type and offer type. It can also carry a location, a
 * payment session id, a two-letter payment system code and a duration.
 */
using System;

namespace Analytics.Events.FVC
{
    public class SuccessInAppLoadingEvent : IEvent
    {
        /// <summary>
        /// This short form leaves the other four properties at their defaults: null strings,
        /// Guid.Empty and a duration of zero.
        /// </summary>
        public SuccessInAppLoadingEvent(
            string packType,
            string offerType)
        {
            PackType = packType;
            OfferType = offerType;
        }

        public SuccessInAppLoadingEvent(
            string packType,
            string offerType,
            String location,
            Guid paymentSessionId,
            string paymentSystemTwoLetters,
            long duration)
        {
            PackType = packType;
            OfferType = offerType;
            Location = location;
            PaymentSessionId = paymentSessionId;
            PaymentSystemTwoLetters = paymentSystemTwoLetters;
            Duration = duration;
        }

        public string PackType { get; }
        public string OfferType { get; }
        public string Location { get; }
        public Guid PaymentSessionId { get; }
        public string PaymentSystemTwoLetters { get; }
        /// <summary>
        /// Stored as a plain long with no unit applied here; the value is whatever the caller
        /// passed in.
        /// </summary>
        public long Duration { get; }
    }
}
