using System;
using System.Windows.Input;
using Common.Commands;
using Monetization.Payments;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.PackForms;

namespace Monetization.ViewModels
{
    /// <summary>
    /// The discount offer shown when the buyer closes the regular offers.
    /// </summary>
    public class DiscountOfferViewModel : ViewModelBase, ISingleOfferViewModel
    {
        private readonly IDiscountOfferTextProvider _discountOfferTextProvider;
        private readonly IPaymentsButtonTextProvider _paymentsButtonTextProvider;
        private bool _isVisible;
        private bool _isBusy;

        public event Action<IOffer> OnPayPalButtonClicked;
        public event Action<IOffer> OnPayWithCardButtonClicked;
        public event Action OnAlreadyHaveKeyButtonClicked;
        public event Action OnCloseButtonClicked;

        public DiscountOfferViewModel(IOffer offer, IDiscountOfferTextProvider discountOfferTextProvider,
            IPaymentsButtonTextProvider paymentsButtonTextProvider)
        {
            Offer = offer;
            _discountOfferTextProvider = discountOfferTextProvider;
            _paymentsButtonTextProvider = paymentsButtonTextProvider;
        }

        public IOffer Offer { get; }

        public string PackName => _discountOfferTextProvider.PackName;
        public string PackOffer => _discountOfferTextProvider.PackOffer;
        public string OfferText => _discountOfferTextProvider.OfferText;
        public string TimerText => _discountOfferTextProvider.TimerText;
        public string PriceTitle => PackOfferViewModel.PriceLabel(Offer, Offer.Price);
        public string PayPalButtonText => _paymentsButtonTextProvider.PayPalButtonText;
        public string PayWithCardButtonText => _paymentsButtonTextProvider.PayWithCardButtonText;

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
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

        public ICommand CloseCommand
        {
            get { return new DelegateCommand(() => OnCloseButtonClicked?.Invoke()); }
        }
    }
}
