/*
 * Host-side payment and sale services for tests of a sale wizard. PaymentSystem and SaleServices
 * write each request into a list of strings, and a test reads the lists afterwards to check which
 * steps ran and in what order. A test can also trigger host events: DetectPayment, ReceiveKey and
 * FailToReceiveKey set the state first and then raise the matching event, and WhilePaying lets a
 * test run such a call in the middle of a payment.
 */
using System;
using System.Collections.Generic;
using Common.Tools;
using Monetization.Packs.Downloader;
using Monetization.Payments;
using Monetization.Services;
using Monetization.Services.AnalyticsSenders;
using Monetization.Services.InApp;
using Monetization.Services.KeyAutoActivation;
using Monetization.Services.ReactivateKey;

namespace Tests.Helpers
{
    /// <summary>
    /// A payment system of the host that logs each payment; an in-app one tells whether the payment
    /// was requested and may have the in-app window detect the paid order meanwhile.
    /// </summary>
    public class PaymentSystem : IPaymentSystemWithResult
    {
        private readonly string _name;
        /// <summary>
        /// Passed in by the test, so several payment systems can write into one list and their
        /// order shows up.
        /// </summary>
        private readonly List<string> _log;
        public readonly List<IPaymentInfo> Payments = new List<IPaymentInfo>();
        public bool PaymentRequested = true;
        public Action WhilePaying = () => { };

        public PaymentSystem(string name, List<string> log)
        {
            _name = name;
            _log = log;
        }

        public void Pay(IPaymentInfo paymentInfo)
        {
            // An entry reads as the system name followed by the offer's product.
            _log.Add($"{_name} {paymentInfo.Offer.Product}");
            Payments.Add(paymentInfo);
        }

        public void Pay(IPaymentInfo paymentInfo, out bool isPurchaseCompleted)
        {
            Pay(paymentInfo);
            // Runs after the payment is logged and before the result is set, so a test can, for
            // instance, call SaleServices.DetectPayment here.
            WhilePaying();
            // True by default, so the in-app payment counts as requested unless the test sets
            // PaymentRequested to false.
            isPurchaseCompleted = PaymentRequested;
        }
    }

    /// <summary>
    /// The host's services around a sale, each logging what the wizard asks of it.
    /// </summary>
    public class SaleServices : IKeyActivationStatisticsSender, ICompatibilityChecker, IReactivateKeyService, IOfferAnalyticsSender,
        IDiscountOfferAnalyticsSender, IInAppSuccessfulPaymentDetector, IAutoActivationService, IDotNetFrameworkVersionChecker
    {
        public readonly List<string> Log = new List<string>();
        /// <summary>
        /// Compatible starts true and Reactivates false, so a test only sets what it needs to
        /// change.
        /// </summary>
        public bool Compatible = true;
        public bool Reactivates;

        public event Action SuccessfulPaymentDetectedEvent;
        public event Action<string> KeyReceived;
        public event Action KeyReceiveFailed;

        public bool SuccessfulPaymentDetected { get; private set; }
        public string Key { get; private set; }
        public bool IsRunning { get; private set; }

        public void SendKeyActivation(string key) => Log.Add("activated " + key);
        public bool IsCompatible() => Compatible;
        public void HandleKeyValidationResult(KeyValidationResult keyValidationResult) => Log.Add("checked " + keyValidationResult.Key);
        /// <summary>
        /// Returns the Reactivates flag without logging, so reactivation attempts leave no trace in
        /// Log.
        /// </summary>
        public bool TryReactivateKey(string key) => Reactivates;
        public void SendPaySelectedEvent(IOffer offer, string paymentSystem, string location) => Log.Add($"pay selected {paymentSystem} {location}");
        public void SendShowDiscountOfferEvent(string packName) => Log.Add("discount shown " + packName);

        public void StartTryingToReceiveKey(Guid paymentSessionId)
        {
            // Only set to true here; nothing in this class sets it back to false.
            IsRunning = true;
            Log.Add("fetching key");
        }

        /// <summary>
        /// TotalSeconds is logged, so a 90-second timeout appears as fetching stops after 90s.
        /// </summary>
        public void StopTryingToReceiveKeyAfter(TimeSpan timeout) => Log.Add($"fetching stops after {timeout.TotalSeconds}s");

        public void DetectPayment(string key = null)
        {
            // The flag and key are set before the event is raised, so handlers already see them.
            SuccessfulPaymentDetected = true;
            Key = key;
            SuccessfulPaymentDetectedEvent?.Invoke();
        }

        public void ReceiveKey(string key)
        {
            // Key is set before KeyReceived, so a handler may read either the argument or the
            // property.
            Key = key;
            KeyReceived?.Invoke(key);
        }

        public void FailToReceiveKey() => KeyReceiveFailed?.Invoke();
    }
}
