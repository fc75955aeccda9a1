/*
 * Carries no data; its type alone marks the download-without-logo click in the attention popup.
 */
namespace Analytics.Events.FVD.FvdRemoveBrandingAttentionPopup
{
    public class FvdRemoveBrandingAttentionPopupDownloadWithoutLogoClickEvent : IEvent
    {
        public FvdRemoveBrandingAttentionPopupDownloadWithoutLogoClickEvent()
        {
        }
    }
}
