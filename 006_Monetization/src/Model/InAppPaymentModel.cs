using System;
using System.Diagnostics;
using Analytics;
using Analytics.Events.FVC;
using Monetization.Payments;
using Monetization.Services.InApp;

namespace Monetization.Model
{
    /// <summary>
    /// The in-app checkout of one payment: the link it opens, how long its page took to load, the
    /// payment system chosen in it, its errors, and whether the buyer paid, which the wizards read
    /// after the window closed. A loaded page whose path ends with OrderCompletePath means the order
    /// went through.
    /// </summary>
    public class InAppPaymentModel : IInAppSuccessfulPaymentDetector
    {
        public const string OrderCompletePath = "/order/complete";

        private readonly IPaymentInfo _paymentInfo;
        private readonly IAnalytics _analytics;
        private Stopwatch _opening;

        public InAppPaymentModel(IPaymentInfo paymentInfo, ILinkGenerator linkGenerator, IAnalytics analytics)
        {
            _paymentInfo = paymentInfo;
            _analytics = analytics;
            TargetLink = linkGenerator.GenerateLinkFor(paymentInfo);
        }

        public event Action SuccessfulPaymentDetectedEvent;

        /// <summary>
        /// Raised when the page asks to close the in-app window.
        /// </summary>
        public event Action CloseRequested;

        public string TargetLink { get; }

        public string PaymentSystem { get; private set; }

        public bool SuccessfulPaymentDetected { get; private set; }

        public void StartOpeningInApp()
        {
            _opening = Stopwatch.StartNew();
        }

        /// <summary>
        /// Reports the page's loading time, from StartOpeningInApp on, once per opening.
        /// </summary>
        public void LoadCompleted(string paymentSystemTwoLetters, string purchaseFormSource)
        {
            if (_opening == null)
            {
                return;
            }

            var offer = _paymentInfo.Offer;
            _analytics.HandleEvent(new SuccessInAppLoadingEvent(offer.Pack.ToString(), offer.Type.ToString(), purchaseFormSource,
                _paymentInfo.PaymentSessionId, paymentSystemTwoLetters, _opening.ElapsedMilliseconds));
            _opening = null;
        }

        /// <summary>
        /// A page that stopped loading is not reported.
        /// </summary>
        public void InterruptOpeningInApp()
        {
            _opening = null;
        }

        public void SelectPaymentSystem(string paymentSystem)
        {
            PaymentSystem = paymentSystem;
        }

        public void PaymentSystemChoose(string paymentSystem)
        {
            SelectPaymentSystem(paymentSystem);
        }

        public void DocumentLoaded(Uri uri)
        {
            if (SuccessfulPaymentDetected || !uri.AbsolutePath.EndsWith(OrderCompletePath, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            SuccessfulPaymentDetected = true;
            SuccessfulPaymentDetectedEvent?.Invoke();
        }

        public void HandleError(string errorMessage)
        {
            _analytics.HandleEvent(new PaymentUrlRequestErrorEvent(errorMessage));
        }

        /// <summary>
        /// The window closed; a page still loading is not reported.
        /// </summary>
        public void InAppClosed()
        {
            InterruptOpeningInApp();
        }

        public void CloseInApp()
        {
            CloseRequested?.Invoke();
        }
    }
}
