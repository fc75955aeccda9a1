/*
 * Payment entry points; the WithResult variant adds an overload that reports completion through an
 * out flag.
 */
namespace Monetization.Payments
{
    public interface IPaymentSystem
    {
        void Pay(IPaymentInfo paymentInfo);
    }

    public interface IPaymentSystemWithResult : IPaymentSystem
    {
        void Pay(IPaymentInfo paymentInfo, out bool isPurchaseCompleted);
    }
}
