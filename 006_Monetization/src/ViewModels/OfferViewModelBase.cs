using System;
using System.Windows.Input;
using Common.Commands;
using Monetization.Payments;

namespace Monetization.ViewModels
{
    /// <summary>
    /// An offer that is paid by PayPal or card. A payment click makes it busy before the click is
    /// announced, and hiding it clears that, so a click left pending does not keep the busy state.
    /// </summary>
    public abstract class OfferViewModelBase : ViewModelBase, ISingleOfferViewModel
    {
        private bool _isVisible;
        private bool _isBusy;

        public event Action<IOffer> OnPayPalButtonClicked;
        public event Action<IOffer> OnPayWithCardButtonClicked;
        public event Action OnAlreadyHaveKeyButtonClicked;

        public abstract IOffer Offer { get; }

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
    }
}
