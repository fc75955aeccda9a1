namespace Monetization.Services
{
    /// <summary>
    /// The paid-functionality popup's picture, which its view reads; the host provides it.
    /// </summary>
    public interface IPaidFunctionalityAttentionPopupThumbnailProvider
    {
    }
}
