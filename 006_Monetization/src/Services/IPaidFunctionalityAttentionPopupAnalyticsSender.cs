/*
 * Declares the calls that report the paid-functionality popup being shown, its two clicks, and its
 * close.
 */
namespace Monetization.Services
{
    public interface IPaidFunctionalityAttentionPopupAnalyticsSender
    {
        void SendShowPopupEvent();
        void SendRemoveBrandingClickEvent();
        void SendContinueClickEvent();
        void SendClosePopupEvent();
    }
}
