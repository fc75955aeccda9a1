namespace Monetization.Services
{
    /// <summary>
    /// The paid-functionality popup's texts, which its view reads; the host provides them.
    /// </summary>
    public interface IPaidFunctionalityAttentionPopupTextProvider
    {
    }
}
