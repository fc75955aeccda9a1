namespace Monetization.ViewModels
{
    /// <summary>
    /// The paid-functionality popup's view model, which the host's popup binds to.
    /// </summary>
    public interface IPaidFunctionalityAttentionPopupViewModel
    {
    }
}
