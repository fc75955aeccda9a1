/*
 * Wraps each offer in a PackOfferViewModel and tracks the one the buyer has selected. The base
 * class's payment commands send that selected offer, because Offer reads through SelectedOffer at
 * click time. The header, body and feature texts come straight from the two text providers.
 */
using System.Collections.Generic;
using System.Linq;
using Monetization.Payments;
using Monetization.Services.DesignProviders;
using Monetization.Services.TextProviders.PackFeatures;
using Monetization.Services.TextProviders.PackForms;

namespace Monetization.ViewModels
{
    /// <summary>
    /// A pack's offers side by side. The buyer picks one (the first is picked at the start) and pays it
    /// by PayPal or card.
    /// </summary>
    public class PackOffersViewModel : OfferViewModelBase
    {
        private readonly IPackFormsTextProvider _packFormsTextProvider;
        private readonly IPackFeaturesTextProvider _packFeaturesTextProvider;
        /// <summary>
        /// Starts at the first offer and changes only through the SelectedOffer setter.
        /// </summary>
        private PackOfferViewModel _selectedOffer;


        public PackOffersViewModel(IEnumerable<IOffer> offers, IPackFormsTextProvider packFormsTextProvider,
            IPackFeaturesTextProvider packFeaturesTextProvider, IOfferDesignProvider offerDesignProvider)
        {
            _packFormsTextProvider = packFormsTextProvider;
            _packFeaturesTextProvider = packFeaturesTextProvider;
            // ToList runs the projection once, so each PackOfferViewModel is built a single time,
            // in the order of the offers.
            Offers = offers.Select(offer => new PackOfferViewModel(offer, packFormsTextProvider, offerDesignProvider)).ToList();
            // First() throws InvalidOperationException for an empty offer list, so a pack needs at
            // least one offer.
            _selectedOffer = Offers.First();
        }

        public List<PackOfferViewModel> Offers { get; }

        public PackOfferViewModel SelectedOffer
        {
            get { return _selectedOffer; }
            set
            {
                // Offer reads through this field, so a new selection changes which offer the next
                // payment click sends.
                _selectedOffer = value;
                OnPropertyChanged(() => SelectedOffer);
            }
        }

        public override IOffer Offer => SelectedOffer.Offer;

        public string PurchaseHeader => _packFormsTextProvider.PurchaseHeader;
        public string PurchaseBodyTopText => _packFormsTextProvider.PurchaseBodyTopText;
        public string PurchaseBodyDescriptionText => _packFormsTextProvider.PurchaseBodyDescriptionText;
        public string ExtraFeaturesTitle => _packFeaturesTextProvider.ExtraFeaturesTitle;
        public List<string> PackFeatures => _packFeaturesTextProvider.PackFeatures;
        public string PayPalButtonText => _packFormsTextProvider.PayPalButtonText;
        public string PayWithCardButtonText => _packFormsTextProvider.PayWithCardButtonText;
    }
}
