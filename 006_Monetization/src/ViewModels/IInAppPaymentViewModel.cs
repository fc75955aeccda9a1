namespace Monetization.ViewModels
{
    /// <summary>
    /// The in-app checkout window's view model, which the host's window binds to.
    /// </summary>
    public interface IInAppPaymentViewModel
    {
    }
}
