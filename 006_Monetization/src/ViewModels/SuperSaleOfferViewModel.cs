/*
 * Presents the super-sale pack set with its regular and discounted prices, a localized corner
 * image and payment buttons that raise events carrying the offer. Prices and button texts are read
 * from the models and providers on each access, so they follow their current values, while the
 * corner image is chosen once in the constructor from the given culture. Pressing a payment button
 * marks the view busy before raising its event, and hiding the view clears that state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Common.Commands;
using Monetization.Model;
using Monetization.Model.FVC;
using Monetization.Payments;
using Monetization.Services.TextProviders.PackForms;

namespace Monetization.ViewModels
{
    public class SuperSaleOfferViewModel : ViewModelBase, ISingleOfferViewModel
    {
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;
        private readonly SuperSalePacksSetModel _superSalePackSetModel;
        private readonly CultureInfo _cultureInfo;
        /// <summary>
        /// Language codes that have their own corner image; any other culture uses the generic one.
        /// </summary>
        private readonly List<string> _cornerLanguages = new List<string>
        {
            "pt", "de", "es", "fr", "it", "ja", "ru"
        };
        private readonly IPackFormsTextProvider _packFormsTextProvider;
        private string _cornerImagePath;
        private bool _isVisible;
        private bool _isBusy;

        public event Action<IOffer> OnPayPalButtonClicked;
        public event Action<IOffer> OnPayWithCardButtonClicked;
        public event Action<IOffer> OnPayWithCardFromPriceLabelClicked;
        public event Action OnAlreadyHaveKeyButtonClicked;

        public PaymentButtonCountsVariants PaymentButtonCountsVariant { get; }

        public SuperSaleOfferViewModel(
            IOffer offer,
            IOfferCurrencyProvider offerCurrencyProvider,
            IPackFormsTextProvider packFormsTextProvider,
            SuperSalePacksSetModel superSalePackSetModel,
            CultureInfo cultureInfo)
        {
            Offer = offer;
            _offerCurrencyProvider = offerCurrencyProvider;
            _packFormsTextProvider = packFormsTextProvider;
            _superSalePackSetModel = superSalePackSetModel;
            _cultureInfo = cultureInfo;
            // Fixed at two buttons for every instance.
            PaymentButtonCountsVariant = PaymentButtonCountsVariants.TwoButtons;
            CornerImagePath = LocalizedCornerImage();
        }

        public SuperSalePacksSet PacksSet => _superSalePackSetModel.SuperSalePacksSet;

        public string CornerImagePath
        {
            get { return _cornerImagePath; }
            set
            {
                _cornerImagePath = value;
                OnPropertyChanged(() => CornerImagePath);
            }
        }

        private string LocalizedCornerImage()
        {
            // Example: culture de-DE gives de, which is in the list, so the path becomes
            // /Resources/ic_cornerDE.png; en-US gives en and keeps /Resources/ic_corner.png.
            var twoLetterIso = _cultureInfo.TwoLetterISOLanguageName;
            string imagePath = "/Resources/ic_corner.png";
            if (_cornerLanguages.Contains(twoLetterIso))
            {
                imagePath = $"/Resources/ic_corner{twoLetterIso.ToUpper()}.png";
            }
            return imagePath;
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                // Hiding resets IsBusy, so a view that is shown again does not keep the busy state
                // from an earlier payment click.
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

        /// <summary>
        /// The currency sign comes first with no space, and the model's value is inserted as is,
        /// without a fixed number format.
        /// </summary>
        public string Price => $"{_offerCurrencyProvider.GetCurrency().ToCurrencySign()}{_superSalePackSetModel.Price}";
        public string DiscountPrice => $"{_offerCurrencyProvider.GetCurrency().ToCurrencySign()}{_superSalePackSetModel.DiscountPrice}";

        public ICommand PayPalCommand
        {
            // The payment and key commands are rebuilt on each property read.
            get { return new DelegateCommand(PayPalCommandExecute); }
        }

        private void PayPalCommandExecute()
        {
            // Busy is set before the event so the view is busy while subscribers start the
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

        public IOffer Offer { get; }

        public string PayPalButtonText => _packFormsTextProvider.PayPalButtonText;

        public string PayWithCardButtonText => _packFormsTextProvider.PayWithCardButtonText;
    }
}
