/*
 * Carries no data; its type alone marks the attention popup being shown.
 */
namespace Analytics.Events.FVD.FvdRemoveBrandingAttentionPopup
{
    public class FvdRemoveBrandingAttentionPopupShowEvent : IEvent
    {
        public FvdRemoveBrandingAttentionPopupShowEvent()
        {
        }
    }
}
