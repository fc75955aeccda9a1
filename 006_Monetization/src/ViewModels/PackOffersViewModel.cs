using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common.Commands;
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
    public class PackOffersViewModel : ViewModelBase, ISingleOfferViewModel
    {
        private readonly IPackFormsTextProvider _packFormsTextProvider;
        private readonly IPackFeaturesTextProvider _packFeaturesTextProvider;
        private PackOfferViewModel _selectedOffer;
        private bool _isVisible;
        private bool _isBusy;

        public event Action<IOffer> OnPayPalButtonClicked;
        public event Action<IOffer> OnPayWithCardButtonClicked;
        public event Action OnAlreadyHaveKeyButtonClicked;

        public PackOffersViewModel(IEnumerable<IOffer> offers, IPackFormsTextProvider packFormsTextProvider,
            IPackFeaturesTextProvider packFeaturesTextProvider, IOfferDesignProvider offerDesignProvider)
        {
            _packFormsTextProvider = packFormsTextProvider;
            _packFeaturesTextProvider = packFeaturesTextProvider;
            Offers = offers.Select(offer => new PackOfferViewModel(offer, packFormsTextProvider, offerDesignProvider)).ToList();
            _selectedOffer = Offers.First();
        }

        public List<PackOfferViewModel> Offers { get; }

        public PackOfferViewModel SelectedOffer
        {
            get { return _selectedOffer; }
            set
            {
                _selectedOffer = value;
                OnPropertyChanged(() => SelectedOffer);
            }
        }

        public IOffer Offer => SelectedOffer.Offer;

        public string PurchaseHeader => _packFormsTextProvider.PurchaseHeader;
        public string PurchaseBodyTopText => _packFormsTextProvider.PurchaseBodyTopText;
        public string PurchaseBodyDescriptionText => _packFormsTextProvider.PurchaseBodyDescriptionText;
        public string ExtraFeaturesTitle => _packFeaturesTextProvider.ExtraFeaturesTitle;
        public List<string> PackFeatures => _packFeaturesTextProvider.PackFeatures;
        public string PayPalButtonText => _packFormsTextProvider.PayPalButtonText;
        public string PayWithCardButtonText => _packFormsTextProvider.PayWithCardButtonText;

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                // Hiding clears IsBusy, so a payment click left pending does not keep the busy state.
                if (!_isVisible)
                {
                    IsBusy = false;
                }

                OnPropertyChanged(() => IsVisible);
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnPropertyChanged(() => IsBusy);
            }
        }

        public ICommand PayPalCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    IsBusy = true;
                    OnPayPalButtonClicked?.Invoke(Offer);
                });
            }
        }

        public ICommand PayWithCardCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    IsBusy = true;
                    OnPayWithCardButtonClicked?.Invoke(Offer);
                });
            }
        }

        public ICommand AlreadyHaveKeyCommand
        {
            get { return new DelegateCommand(() => OnAlreadyHaveKeyButtonClicked?.Invoke()); }
        }
    }
}
