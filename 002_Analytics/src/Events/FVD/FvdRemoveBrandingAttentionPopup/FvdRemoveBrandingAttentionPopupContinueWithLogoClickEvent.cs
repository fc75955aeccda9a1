/*
 * Carries no data; its type alone marks the continue-with-logo click in the attention popup.
 */
namespace Analytics.Events.FVD.FvdRemoveBrandingAttentionPopup
{
    public class FvdRemoveBrandingAttentionPopupContinueWithLogoClickEvent : IEvent
    {
        public FvdRemoveBrandingAttentionPopupContinueWithLogoClickEvent()
        {
        }
    }
}
