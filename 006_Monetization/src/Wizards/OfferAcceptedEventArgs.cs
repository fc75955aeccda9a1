/*
 * Carries the offer the buyer chose with the PayPal and FastSpring opening events.
 */
using System;
using Monetization.Payments;

namespace Monetization.Wizards
{
    public class OfferAcceptedEventArgs : EventArgs
    {
        public OfferAcceptedEventArgs(IOffer offer)
        {
            Offer = offer;
        }

        public IOffer Offer { get; }
    }
}
