using System;

namespace Monetization.Services.KeyAutoActivation
{
    /// <summary>
    /// Fetches the key of a payment session once the payment went through; the host provides it.
    /// </summary>
    public interface IAutoActivationService
    {
        event Action<string> KeyReceived;
        event Action KeyReceiveFailed;
        string Key { get; }
        bool IsRunning { get; }
        void StartTryingToReceiveKey(Guid paymentSessionId);
        void StopTryingToReceiveKeyAfter(TimeSpan timeout);
    }
}
