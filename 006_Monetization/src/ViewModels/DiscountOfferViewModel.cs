/*
 * Binds a discount offer's texts and price for its view. The pack texts come straight from the
 * discount text provider and the button captions from the payments provider. Payment and
 * already-have-key clicks go through OfferViewModelBase. The close command only raises
 * OnCloseButtonClicked for whoever subscribes, and does nothing when no one has.
 */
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
    public class DiscountOfferViewModel : OfferViewModelBase
    {
        private readonly IDiscountOfferTextProvider _discountOfferTextProvider;
        private readonly IPaymentsButtonTextProvider _paymentsButtonTextProvider;

        /// <summary>
        /// Raised by CloseCommand; with no subscriber, a close click has no effect.
        /// </summary>
        public event Action OnCloseButtonClicked;

        public DiscountOfferViewModel(IOffer offer, IDiscountOfferTextProvider discountOfferTextProvider,
            IPaymentsButtonTextProvider paymentsButtonTextProvider)
        {
            Offer = offer;
            _discountOfferTextProvider = discountOfferTextProvider;
            _paymentsButtonTextProvider = paymentsButtonTextProvider;
        }

        public override IOffer Offer { get; }

        public string PackName => _discountOfferTextProvider.PackName;
        public string PackOffer => _discountOfferTextProvider.PackOffer;
        public string OfferText => _discountOfferTextProvider.OfferText;
        public string TimerText => _discountOfferTextProvider.TimerText;
        /// <summary>
        /// Formatted by PackOfferViewModel.PriceLabel with two decimals. Unlike a pack offer, no
        /// crossed-out previous price is exposed.
        /// </summary>
        public string PriceTitle => PackOfferViewModel.PriceLabel(Offer, Offer.Price);
        public string PayPalButtonText => _paymentsButtonTextProvider.PayPalButtonText;
        public string PayWithCardButtonText => _paymentsButtonTextProvider.PayWithCardButtonText;

        public ICommand CloseCommand
        {
            // A new command is built on each read of the property, and it captures no state beyond
            // this instance.
            get { return new DelegateCommand(() => OnCloseButtonClicked?.Invoke()); }
        }
    }
}
