/*
 * Presents one exit offer with payment buttons, a close button and an optional already-have-key
 * link, turning each button press into an event that carries the offer or nothing. Display texts
 * are read once from the text provider in the constructor. Pressing a payment button marks the
 * view busy before raising its event, and hiding the view clears the busy state. Whether the
 * already-have-key link shows is fixed at construction from the offer's product and a
 * configuration toggle.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Monetization.Model;
using Monetization.Payments;
using Common.Commands;
using Monetization.Services.TextProviders.KingLevel;
using Toggling;

namespace Monetization.ViewModels
{
    public class ExitOfferViewModel : ViewModelBase, ISingleOfferViewModel
    {
        private bool _isVisible;
        private bool _isBusy;
        private bool _isNeedAlreadyHaveKeyShow;

        /// <summary>
        /// Starts as TwoButtons, but the constructor may overwrite it; because it is get-only, it
        /// cannot change after construction.
        /// </summary>
        public PaymentButtonCountsVariants PaymentButtonCountsVariant { get; } =
            PaymentButtonCountsVariants.TwoButtons;

        public event Action<IOffer> OnPayPalButtonClicked;
        public event Action<IOffer> OnPayWithCardButtonClicked;
        public event Action<IOffer> OnPayWithCardFromPriceLabelClicked;
        public event Action OnAlreadyHaveKeyButtonClicked;
        public event Action OnCloseButtonClicked;

        public ExitOfferViewModel(IOffer offer, IExitOfferTextProvider packFormsTextProvider)
        {
            Offer = offer;
            PayPalButtonText = packFormsTextProvider.PayPalButtonText;
            PayWithCardButtonText = packFormsTextProvider.PayWithCardButtonText;
            OfferHeader = packFormsTextProvider.OfferHeader;
            OfferSubheaderPart1 = packFormsTextProvider.OfferSubheaderPart1;
            OfferSubheaderPart2 = packFormsTextProvider.OfferSubheaderPart2;
            OfferSubheaderPart3 = packFormsTextProvider.OfferSubheaderPart3;
            OfferFeatures = packFormsTextProvider.OfferFeatures;
            OfferFooterHeader = packFormsTextProvider.OfferFooterHeader;

            // IsNeedToShowSingleBuyButton returns true unconditionally, so every instance ends up
            // with OneButton.
            if (IsNeedToShowSingleBuyButton())
            {
                PaymentButtonCountsVariant = PaymentButtonCountsVariants.OneButton;
            }

            // The link is hidden only for the FrfExitOffer product while
            // FoundlingBuildConfigToggle is enabled; any other product, or the toggle switched
            // off, shows it.
            if (offer.Product == Products.FrfExitOffer
                && Configuration.IsEnabled<FoundlingBuildConfigToggle>())
            {
                _isNeedAlreadyHaveKeyShow = false;
            }
            else
            {
                _isNeedAlreadyHaveKeyShow = true;
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                // IsSoftVisible's setter ignores its value and only raises a change notification,
                // while its getter returns _isVisible, so this line keeps both bindings in step.
                IsSoftVisible = value;

                // Hiding resets IsBusy, so a view that is shown again does not start in the busy
                // state left by an earlier payment click.
                if (!_isVisible)
                {
                    IsBusy = false;
                }

                OnPropertyChanged(() => IsVisible);
            }
        }

        public bool AlreadyHaveKeyVisible
        {
            get { return _isNeedAlreadyHaveKeyShow; }
        }

        public bool IsSoftVisible
        {
            get { return _isVisible; }
            set { OnPropertyChanged(() => IsSoftVisible); }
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

        public string OfferHeader { get; }

        public string OfferSubheaderPart1 { get; }

        public string OfferSubheaderPart2 { get; }

        public string OfferSubheaderPart3 { get; }

        public List<string> OfferFeatures { get; }

        public string OfferFooterHeader { get; }

        public string PayPalButtonText { get; }

        public string PayWithCardButtonText { get; }

        public IOffer Offer { get; }

        /// <summary>
        /// The commands in this class are rebuilt on each property read rather than cached.
        /// </summary>
        public ICommand PayPalCommand
        {
            get { return new DelegateCommand(PayPalCommandExecute); }
        }

        private void PayPalCommandExecute()
        {
            // Busy is set before the event so the view is already busy while subscribers start the
            // payment; within this class it is cleared only when the view is hidden.
            IsBusy = true;
            OnPayPalButtonClicked?.Invoke(Offer);
        }

        public ICommand PayWithCardCommand
        {
            get { return new DelegateCommand(PayWithCardCommandExecute); }
        }

        private void PayWithCardCommandExecute()
        {
            IsBusy = true;
            OnPayWithCardButtonClicked?.Invoke(Offer);
        }

        public ICommand AlreadyHaveKeyCommand
        {
            get { return new DelegateCommand(AlreadyHaveKeyCommandExecute); }
        }

        private void AlreadyHaveKeyCommandExecute()
        {
            OnAlreadyHaveKeyButtonClicked?.Invoke();
        }

        public ICommand CloseCommand
        {
            get { return new DelegateCommand(CloseCommandExecute); }
        }

        private void CloseCommandExecute()
        {
            OnCloseButtonClicked?.Invoke();
        }

        private static bool IsNeedToShowSingleBuyButton()
        {
            return true;
        }
    }
}
