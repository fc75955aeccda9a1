using System;

namespace Monetization.Payments
{
    /// <summary>
    /// Told about every web payment link that is built; the host sends it on to its analytics.
    /// </summary>
    public interface IWebPaymentAnalyticsSender
    {
        void SendPaymentLinkGenerated(Guid paymentSessionId, string link);
    }
}
