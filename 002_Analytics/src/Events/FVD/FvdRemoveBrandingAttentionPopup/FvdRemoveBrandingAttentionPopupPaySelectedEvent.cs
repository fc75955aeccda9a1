/*
 * Event for a payment choice in the attention popup, holding the payment system and payment
 * information. Unlike most events here, both properties have public setters, so they can change
 * after construction.
 */
namespace Analytics.Events.FVD.FvdRemoveBrandingAttentionPopup
{
    public class FvdRemoveBrandingAttentionPopupPaySelectedEvent : IEvent
    {
        public FvdRemoveBrandingAttentionPopupPaySelectedEvent(string paymentSystem, string paymentInformation)
        {
            PaymentSystem = paymentSystem;
            PaymentInformation = paymentInformation;
        }

        public string PaymentSystem { get; set; }
        public string PaymentInformation { get; set; }
    }
}
