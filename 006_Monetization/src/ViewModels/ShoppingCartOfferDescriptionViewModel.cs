/*
 * Builds the offer summary shown beside checkout: pack image, total price, a per-item price
 * breakdown and, for subscriptions, a renewal notice. Every price is formatted as the offer's
 * currency code followed by the amount with two decimals in invariant culture. Total price,
 * subscription visibility and renewal text are fixed in the constructor, while the image path and
 * breakdown are recomputed from the payment info on each read. Item titles come from the checkout
 * text provider and, for add-ons, from a provider the factory picks per product.
 */
using System;
using System.Globalization;
using System.Linq;
using Monetization.Payments;
using Monetization.Resources;
using Monetization.Services.TextProviders.AdditionalItems;
using Monetization.Services.TextProviders.Checkout;

namespace Monetization.ViewModels
{
    public class ShoppingCartOfferDescriptionViewModel : ViewModelBase
    {
        private readonly IPaymentInfo _paymentInfo;
        private ICheckoutTextProvider _textProvider;
        private readonly IAdditionalItemTextProviderFactory _additionalItemTextProviderFactory;
        private bool _isSubscriptionInfoVisible;
        private string _totalPrice;

        public ShoppingCartOfferDescriptionViewModel(
            IPaymentInfo paymentInfo,
            ICheckoutTextProvider checkoutTextProvider,
            IAdditionalItemTextProviderFactory additionalItemTextProviderFactory)
        {
            _paymentInfo = paymentInfo;
            _additionalItemTextProviderFactory = additionalItemTextProviderFactory;
            TextProvider = checkoutTextProvider;

            // TotalPrice uses Offer.TotalPrice, while the breakdown uses Offer.Price plus each
            // add-on price. For example, 19.9 formats as 19.90 and 1234.5 as 1234.50, with no
            // grouping separator.
            TotalPrice = BuildPriceLabel(paymentInfo, info => info.Offer.TotalPrice);
            IsSubscriptionInfoVisible = _paymentInfo.Offer.Type.IsSubscription();

            // Only subscription offers get renewal text; for any other offer
            // SubscriptionRenewInformation stays null.
            if (paymentInfo.Offer is SubscriptionOffer subOffer)
            {
                var renewalPriceLabel = $"{subOffer.Currency.ToCurrencyCode()} {subOffer.RenewalPrice.ToString("0.00", CultureInfo.InvariantCulture)}";
                // The footer's %price% and %date% placeholders are filled with the renewal price
                // label and the computed renewal date in the current UI culture's short date
                // format. If CheckoutFooter is null, the null-conditional call skips the whole
                // chain and the result is null.
                SubscriptionRenewInformation = checkoutTextProvider.CheckoutFooter?.Replace("%price%", renewalPriceLabel)
                    .Replace("%date%", GetSubscriptionRenewDate(subOffer).ToString("d", CultureInfo.CurrentUICulture));
            }
        }

        public bool IsSubscriptionInfoVisible
        {
            get => _isSubscriptionInfoVisible;
            set
            {
                _isSubscriptionInfoVisible = value;
                OnPropertyChanged(() => IsSubscriptionInfoVisible);
            }
        }

        public ICheckoutTextProvider TextProvider
        {
            get { return _textProvider; }
            set
            {
                _textProvider = value;
                OnPropertyChanged(() => TextProvider);
            }
        }

        public string SubscriptionRenewInformation { get; }

        public string PackImagePath
        {
            get
            {
                // Any pack not listed here falls back to the default image.
                switch (_paymentInfo.Offer.Pack)
                {
                    case PackType.GoldPack:
                        return "../../Images/Offers/gold.png";
                    case PackType.TurboPack:
                        return "../../Images/Offers/superspeed.png";
                    case PackType.MegaPack:
                        return "../../Images/Offers/mega_transparent.png";
                    case PackType.SubsPack:
                        return "../../Images/Offers/subtitles.png";
                    case PackType.WebPack:
                        return "../../Images/Offers/web.png";
                    case PackType.SuperSalePack:
                        return "../../Images/Offers/supersale.png";
                    case PackType.FoundlingRecallFEPack:
                        return "../../Images/exitOfferBase.png";
                    default:
                        return "../../Images/Offers/default.png";
                }
            }
        }

        public string TotalPrice
        {
            get { return _totalPrice; }
            set
            {
                _totalPrice = value;
                OnPropertyChanged(() => TotalPrice);
            }
        }

        public PriceDetailViewModel[] PriceDetails
        {
            get
            {
                // With no add-ons the breakdown is empty, so the main product gets no row of its
                // own either.
                if (!_paymentInfo.Offer.AdditionalItems.Any())
                {
                    return new PriceDetailViewModel[0];
                }

                var priceDetails = new System.Collections.Generic.List<PriceDetailViewModel>();

                // Built fresh on each read. Example: Price 10 with one add-on priced 2.5 yields
                // two rows, 10.00 under TextProvider.Title and 2.50 under that add-on's own title
                // and description.
                decimal productPrice = _paymentInfo.Offer.Price;
                var primaryItem = new PriceDetailViewModel
                {
                    Title = TextProvider.Title,
                    Price = $"{_paymentInfo.Offer.Currency.ToCurrencyCode()} {productPrice.ToString("0.00", CultureInfo.InvariantCulture)}"
                };
                priceDetails.Add(primaryItem);

                foreach (var additionalOfferItem in _paymentInfo.Offer.AdditionalItems)
                {
                    var textProvider = _additionalItemTextProviderFactory.GetTextProvider(additionalOfferItem.Product);
                    var priceDetailItem = new PriceDetailViewModel
                    {
                        Title = textProvider.Title,
                        Description = textProvider.Description,
                        Price =
                            $"{_paymentInfo.Offer.Currency.ToCurrencyCode()} {additionalOfferItem.Price.ToString("0.00", CultureInfo.InvariantCulture)}"
                    };
                    priceDetails.Add(priceDetailItem);
                }

                return priceDetails.ToArray();
            }
        }

        public string PriceDetailTitleText => Monetization.Resources.Monetization.PriceDetailsStripeShopppingCartTitle;

        public bool IsPreliminaryPriceVisible => HavePriceDetails;

        /// <summary>
        /// Always false, so IsPreliminaryPriceVisible is false as well.
        /// </summary>
        public bool HavePriceDetails => false;

        private static string BuildPriceLabel(IPaymentInfo paymentInfo, System.Linq.Expressions.Expression<Func<IPaymentInfo, decimal>> pricePredicate)
        {
            var priceExpression = pricePredicate;
            // The expression is compiled on every call and then run against paymentInfo to read
            // the price.
            var price = priceExpression.Compile().Invoke(paymentInfo);

            return $"{paymentInfo.Offer.Currency.ToCurrencyCode()} {price.ToString("0.00", CultureInfo.InvariantCulture)}";
        }

        private DateTime GetSubscriptionRenewDate(SubscriptionOffer subscriptionOffer)
        {
            // Counted from the local clock at the moment the text is built, and AddMonths clamps
            // to the last day of a shorter month. Any subscription type not listed yields the
            // current time, so the notice shows today's date.
            switch (subscriptionOffer.Type)
            {
                case OfferType.Year:
                    return DateTime.Now.AddYears(1);
                case OfferType.Month:
                    return DateTime.Now.AddMonths(1);
                case OfferType.HalfYear:
                    return DateTime.Now.AddMonths(6);
                case OfferType.Week:
                    return DateTime.Now.AddDays(7);
                default:
                    return DateTime.Now;
            }
        }
    }
}
