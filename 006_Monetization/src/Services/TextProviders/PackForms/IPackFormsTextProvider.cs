/*
 * The pack purchase form's texts, together with the payment button captions it inherits.
 */
namespace Monetization.Services.TextProviders.PackForms
{
    /// <summary>
    /// The purchase form's texts, with a description for each kind of offer.
    /// </summary>
    public interface IPackFormsTextProvider : IPaymentsButtonTextProvider
    {
        string PurchaseHeader { get; }
        string PurchaseBodyTopText { get; }
        string PurchaseBodyDescriptionText { get; }
        string PurchaseBodyAdditionalDescriptionText { get; }
        /// <summary>
        /// PackOfferViewModel takes this text for subscription types and the unlimited one below
        /// for every other type.
        /// </summary>
        string AdditionalDescriptionTextForSubscriptionOffer { get; }
        string AdditionalDescriptionTextForUnlimitedOffer { get; }
        /// <summary>
        /// PackOfferViewModel uses the month text for monthly types and the week text for weekly
        /// and trial types. Any other type gets the unlimited text.
        /// </summary>
        string DescriptionTextForMonthSubscriptionOffer { get; }
        string DescriptionTextForWeekSubscriptionOffer { get; }
        string DescriptionTextForUnlimitedOffer { get; }
    }
}
