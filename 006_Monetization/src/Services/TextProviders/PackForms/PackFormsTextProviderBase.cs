/*
 * Common base for pack form text providers. Derived constructors set the header, body and button
 * texts through protected setters. The five per-offer description texts start as Monetization
 * resource defaults, which a subclass may override.
 */
namespace Monetization.Services.TextProviders.PackForms
{
    using Monetization.Resources;

    public abstract class PackFormsTextProviderBase : IPackFormsTextProvider, IPaymentsButtonTextProvider
    {
        /// <summary>
        /// No initializer, so a subclass that never assigns these leaves them null.
        /// </summary>
        public string PayPalButtonText { get; protected set; }
        public string PayWithCardButtonText { get; protected set; }

        public string PurchaseHeader { get; protected set; }
        public string PurchaseBodyTopText { get; protected set; }
        public string PurchaseBodyDescriptionText { get; protected set; }
        public string PurchaseBodyAdditionalDescriptionText { get; protected set; }

        /// <summary>
        /// Initializers run before any derived constructor body, so a subclass assignment always
        /// replaces these defaults.
        /// </summary>
        public string AdditionalDescriptionTextForSubscriptionOffer { get; protected set; } = Monetization.AdditionalDescriptionTextForSubscriptionOffer;
        public string AdditionalDescriptionTextForUnlimitedOffer { get; protected set; } = Monetization.AdditionalDescriptionTextForUnlimitedOffer;

        public string DescriptionTextForMonthSubscriptionOffer { get; protected set; } = Monetization.DescriptionTextForMonthSubscriptionOffer;
        public string DescriptionTextForWeekSubscriptionOffer { get; protected set; } = Monetization.DescriptionTextForWeekSubscriptionOffer;
        public string DescriptionTextForUnlimitedOffer { get; protected set; } = Monetization.DescriptionTextForUnlimitedOffer;

        protected PackFormsTextProviderBase()
        {
        }
    }
}
