namespace Monetization.ViewModels
{
    /// <summary>
    /// Where the paid-functionality popup opens.
    /// </summary>
    public enum PaidFunctionalityAttentionPopupStartupLocation
    {
        CenterOwner,
        CenterScreen
    }
}
