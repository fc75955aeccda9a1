/*
 * Opens a payment link in the app; one overload reports completion through an out flag.
 */
namespace Monetization.Payments
{
    public interface IInAppOpener
    {
        void OpenInApp(string paymentLink, IPaymentInfo paymentInfo, string paymentSystemTwoLetters);
        void OpenInApp(string paymentLink, IPaymentInfo paymentInfo, out bool isPurchaseCompleted);
    }
}
