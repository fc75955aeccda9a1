/*
 * Immutable event for the premium conversion purchase form, holding the premium format string.
 */
namespace Analytics.Events.FVD
{
    public class ShowPremiumConversionPurchaseFormEvent : IEvent
    {
        public ShowPremiumConversionPurchaseFormEvent(string premiumFormat)
        {
            PremiumFormat = premiumFormat;
        }

        public string PremiumFormat { get; }
    }
}
