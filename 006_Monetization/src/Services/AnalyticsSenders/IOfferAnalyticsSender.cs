/*
 * Reports to analytics which payment system the buyer picked for an offer, and where.
 */
using Monetization.Payments;

namespace Monetization.Services.AnalyticsSenders
{
    public interface IOfferAnalyticsSender
    {
        void SendPaySelectedEvent(IOffer offer, string paymentSystem, string location);
    }
}
