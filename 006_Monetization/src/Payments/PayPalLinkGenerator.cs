/*
 * Builds PayPal payment links through a payment builder supplied by the server. For each offer it
 * maps the product to a store id, picks an optional subscription model and a discount amount, and
 * passes these to the builder along with the price, culture, currency and a fallback PayPal URI.
 * The session id is set last, just before the link is generated. The product lists in the three
 * switches are separate, so a new product may need an entry in each of them.
 */
using Analytics;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;
using Monetization.Payments.PriceProvidersInterfaces;
using System;
using System.Net.Http;

namespace Monetization.Payments
{
	public class PayPalLinkGenerator : ILinkGenerator
	{
		/// <summary>
		/// Fallback URI given to DefaultUriProvider. The field is readonly but can still be
		/// replaced in the constructor.
		/// </summary>
		private readonly string _paypalDefaultUriString = @"https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=paypal%40merchant.example&item_name=Dravoto+Video+Converter+Mega+Pack+Unlimited&amount=0.95&lc=US&no_shipping=1&currency_code=USD";
		private readonly IEnvironmentProvider _environmentProvider;
		private readonly IAnalytics _analytics;
		/// <summary>
		/// The client is passed to every payment builder; this class never disposes it.
		/// </summary>
		private readonly HttpClient _httpClient;
		/// <summary>
		/// The culture string is handed to the builder unchanged.
		/// </summary>
		private readonly string _applicationCulture;
		private readonly ISubscriptionPricesProvider _pricesProvider;

		public PayPalLinkGenerator(IEnvironmentProvider environmentProvider, IAnalytics analytics, HttpClient httpClient, string applicationCulture, ISubscriptionPricesProvider pricesProvider = null, string defaultPaypalLink = null)
		{
			// A null, empty or whitespace-only link keeps the built-in default.
			if (!string.IsNullOrWhiteSpace(defaultPaypalLink)) _paypalDefaultUriString = defaultPaypalLink;
			_environmentProvider = environmentProvider;
			_analytics = analytics;
			_httpClient = httpClient;
			_applicationCulture = applicationCulture;
			// Optional, but needed for any product that GetAdvancedSubscription maps to a model,
			// because those builders call it without a null check.
			_pricesProvider = pricesProvider;
		}

		public string GenerateLinkFor(IPaymentInfo paymentInfo)
		{
			// The URI is parsed on every call, so a malformed custom link throws
			// UriFormatException here, not in the constructor.
			var paypalDefaultUri = new Uri(_paypalDefaultUriString);
			IUriProvider defaultUriProvider = new DefaultUriProvider(paypalDefaultUri);
			// Null for every product outside the two subscription lists.
			var advancedSubscription = GetAdvancedSubscription(paymentInfo);
			var paymentBuilder = new ServerSuppliedPayPalPayment(GetProductId(paymentInfo.Offer.Product),
				paymentInfo.Offer.TotalPrice,
				_applicationCulture,
				null,
				_environmentProvider,
				_analytics,
				_httpClient,
				paymentInfo.Offer.Currency.ToCurrencyCode(),
				defaultUriProvider, advancedSubscription, 
				GetDiscountAmountForProduct(paymentInfo.Offer.Product));
			// The session GUID is set after the builder is created and before GenerateLink, in the
			// same order as the other link generators.
			paymentBuilder.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
			return paymentBuilder.GenerateLink();
		}

		/// <summary>
		/// Marked Obsolete. Builds fixed values: a first payment of 0.95 over a period of length 1
		/// in unit "W", then 4.95.
		/// </summary>
		[Obsolete]
		private PayPalAdvancedSubscriptionModel GetOneWeekSubscriptionForRegularPack()
		{
			return new PayPalAdvancedSubscriptionModel
			{
				FirstPaymentPrice = 0.95m,
				FirstPeriodLength = 1,
				FirstPeriodTimeUnit = "W",
				AfterPaymentPrice = 4.95m
			};
		}

		/// <summary>
		/// Marked Obsolete. Builds fixed values: a first payment of 1.95 over a period of length 1
		/// in unit "M", then 9.95.
		/// </summary>
		[Obsolete]
		private PayPalAdvancedSubscriptionModel GetOneMonthSubscriptionForRegularPack()
		{
			return new PayPalAdvancedSubscriptionModel
			{
				FirstPaymentPrice = 1.95m,
				FirstPeriodLength = 1,
				FirstPeriodTimeUnit = "M",
				AfterPaymentPrice = 9.95m
			};
		}

		/// <summary>
		/// Marked Obsolete. Reads the same four provider values as
		/// GetLongPeriodSubscriptionForRegularPack.
		/// </summary>
		[Obsolete]
		private PayPalAdvancedSubscriptionModel GetSixMonthsSubscriptionForRegularPack()
		{
			return new PayPalAdvancedSubscriptionModel
			{
				FirstPaymentPrice = _pricesProvider.GetInitialLongPeriodPrice(),
				FirstPeriodLength = _pricesProvider.GetLongPeriodLength(),
				FirstPeriodTimeUnit = _pricesProvider.GetLongPeriodUnit(),
				AfterPaymentPrice = _pricesProvider.GetLongPeriodPrice()
			};
		}

		/// <summary>
		/// The first period is charged at the initial short-period price, with its length and unit
		/// from the provider, and later payments at the regular short-period price. For example,
		/// with initial 1, length 1 and regular 5, the first charge is 1 and later charges are 5.
		/// </summary>
		private PayPalAdvancedSubscriptionModel GetShortPeriodSubscriptionForRegularPack()
		{
			return new PayPalAdvancedSubscriptionModel
			{
				FirstPaymentPrice = _pricesProvider.GetInitialShortPeriodPrice(),
				FirstPeriodLength = _pricesProvider.GetShortPeriodLength(),
				FirstPeriodTimeUnit = _pricesProvider.GetShortPeriodUnit(),
				AfterPaymentPrice = _pricesProvider.GetShortPeriodPrice()
			};
		}

		/// <summary>
		/// The long-period counterpart: the initial long-period price over the long period's length
		/// and unit, then the regular long-period price.
		/// </summary>
		private PayPalAdvancedSubscriptionModel GetLongPeriodSubscriptionForRegularPack()
		{
			return new PayPalAdvancedSubscriptionModel
			{
				FirstPaymentPrice = _pricesProvider.GetInitialLongPeriodPrice(),
				FirstPeriodLength = _pricesProvider.GetLongPeriodLength(),
				FirstPeriodTimeUnit = _pricesProvider.GetLongPeriodUnit(),
				AfterPaymentPrice = _pricesProvider.GetLongPeriodPrice()
			};
		}

		private PayPalAdvancedSubscriptionModel GetAdvancedSubscription(IPaymentInfo paymentInfo)
		{
			var product = paymentInfo.Offer.Product;
			// All promo products, whether the 10 or 30 variant and whether month or year, use the
			// long-period model. Only the one-week-trial products use the short-period model.
			switch (product)
			{
				case Products.DravotoVideoDownloaderRemoveBranding1MonthSubscription10Promo:
				case Products.DravotoVideoDownloaderRemoveBranding1YearSubscription30Promo:
				case Products.DravotoSubtitlesPack1MonthSubscription10Promo:
				case Products.DravotoSubtitlesPack1YearSubscription30Promo:
				case Products.DravotoWebPack1MonthSubscription10Promo:
				case Products.DravotoWebPack1YearSubscription30Promo:
				case Products.DravotoSuperSpeedPack1MonthSubscription10Promo:
				case Products.DravotoSuperSpeedPack1YearSubscription30Promo:
				case Products.DravotoMP3_1MonthSubscription10Promo:
				case Products.DravotoMP3_1YearSubscription30Promo:
				case Products.DravotoGoldPack1MonthSubscription10Promo:
				case Products.DravotoGoldPack1YearSubscription30Promo:
				case Products.DravotoVideoDownloaderRemoveBranding1MonthSubscription30Promo:
				case Products.DravotoSubtitlesPack1MonthSubscription30Promo:
				case Products.DravotoWebPack1MonthSubscription30Promo:
				case Products.DravotoSuperSpeedPack1MonthSubscription30Promo:
				case Products.DravotoMP3_1MonthSubscription30Promo:
				case Products.DravotoGoldPack1MonthSubscription30Promo:
				case Products.DravotoMegaPack1MonthSubscription30Promo:
				case Products.MegaPackOneMonth1MonthSubscription10Promo:
					return GetLongPeriodSubscriptionForRegularPack();
				case Products.DravotoVideoDownloaderRemoveBranding1MonthSubscription1WeekTrial:
				case Products.DravotoSubtitlesPack1MonthSubscription1WeekTrial:
				case Products.DravotoWebPack1MonthSubscription1WeekTrial:
				case Products.DravotoSuperSpeedPack1MonthSubscription1WeekTrial:
				case Products.DravotoMP3_1MonthSubscription1WeekTrial:
				case Products.DravotoGoldPack1MonthSubscription1WeekTrial:
				case Products.DravotoMegaPack1MonthSubscription1WeekTrial:
					return GetShortPeriodSubscriptionForRegularPack();
				// Every other product gets no model, including plain subscriptions and lifetime
				// products.
				default:
					return null;
			}
		}

		/// <summary>
		/// Returns double, while the contextual-commerce generator uses decimal for the same 19
		/// promo case.
		/// </summary>
		private static double GetDiscountAmountForProduct(Products product)
		{
			// The 19 promo gift card is checked before the switch, so it gets 19.
			if (product == Products.MegaPackLifetimeGiftCard19Promo)
			{
				return 19d;
			}
		    switch (product)
		    {
		        // These five products get a flat 10; all other products get 0.
		        case Products.GoldPackExitOffer:
		        case Products.MegaPackLifetimeGiftCard:
		        case Products.MegaPackTrialOneAB:
		        case Products.MegaPackTrialTwoAB:
		        case Products.MegaPackTrialThreeAB:
		            return 10;
		    }
		    return 0;
		}

		/// <summary>
		/// Maps every product this generator supports to a PayPal store id. Several products share
		/// one id, such as the A and AB gold pack unlimited variants.
		/// </summary>
		private static string GetProductId(Products product)
		{
			switch (product)
			{
				case Products.DravotoAudioConverterUnlimited:
					return "dravotoaudioconverterinfinitepackunlimited";
				case Products.DravotoAudioConverter1Year:
					return "dravotoaudioconverterinfinitepack1year";

				case Products.MegaPackUnlimited:
					return "dravotovideoconvertermegapackunlimited";
				case Products.DravotoMegaPack1Year:
					return "dravotovideoconvertermegapack1year";
				//web pack
				case Products.DravotoWebPack1Year:
					return "dravotovideoconverterwebpack1year";
				case Products.WebPackUnlimited:
					return "dravotovideoconverterwebpackunlimited";
				case Products.WebPackSale:
					return "webpacksale";
				//gold pack
				case Products.GoldPackUnlimited:
					return "dravotovideoconvertergoldpackunlimited";
				case Products.DravotoGoldPack1Year:
					return "dravotovideoconvertergoldpack1year";
				case Products.GoldPackSale85:
					return "goldpacksale85";
				case Products.KingLevel:
					return "kinglevel";
				case Products.GoldPackExitOffer:
					return "dravoto-gold-pack-exit-offer";
				case Products.GoldPackUnlimitedA:
				case Products.GoldPackUnlimitedAB:
					return "dravotogoldpackunlimiteda";
				case Products.DravotoGoldPackOneYearA:
					return "dravotogoldpack1yeara";
				case Products.RemoveBrandingSale85:
					return "removebrandingsale85";
				case Products.SubtitlesPackUnlimited:
					return "dravotovideoconvertersubtitlepackunlimited";
				case Products.DravotoSubtitlesPack1Year:
					return "dravotovideoconvertersubtitle1year";
				case Products.SubtitlesPackSale85:
					return "subtitlespacksale85";
				case Products.SuperSpeedPackUnlimited:
					return "superspeedpackunlimited";
				case Products.DravotoSuperSpeedPack1Year:
					return "superspeedpack1year";
				case Products.SuperSpeedPackSale45:
					return "superspeedpacksale45";
				case Products.ConversionToMp3Forever:
					return "videotomp3forever";
				case Products.DravotoFaTr1Year:
					return "videotomp31year";
				case Products.ConversionToMp3Sale85:
					return "conversiontomp3sale85";
				//fvd:
				case Products.FvdPremiumPack:
				    return "fvdpremiumpack";
				case Products.DravotoVideoDownloader1YearPremiumPack:
					return "dravotovideodownloaderpremiumpackunlimited";
				case Products.DravotoVideoDownloader1YearPremiumPackOneTime:
					return "dravotovideodownloaderpremiumpack1year";
				case Products.PremiumPackSale:
				case Products.FvdPremiumPackSale:
				case Products.PremiumPackSale3:
					return "premiumpacksale";
				case Products.PremiumConversion:
					return "premiumconversionunlimited";
				case Products.PremiumConversion1Year:
					return "premiumconversion1year";
				case Products.FvdPremiumPackUnlimited:
					return "fvdpremiumpackunlimited";
				case Products.FvdPremiumPack1Year:
					return "fvdpremiumpack1year";
				// Same products as in the contextual-commerce switch, but with different ids here.
				case Products.DravotoVideoDownloaderRemoveBranding1MonthSubscription:
					return "dravotoremovebrandingsubscriptionfor1month";
				case Products.DravotoVideoDownloaderPremiumPack1MonthSubscription:
					return "dravotopremiumpacksubscriptionfor1month";
				case Products.FvdPremiumPackSubscriptionShortPeriod:
					return "fvd-premium-pack-subscription-1-month";
				case Products.FvdPremiumPackSubscriptionLongPeriod:
					return "fvd-premium-pack-subscription-6-months";
				//subscription:
				case Products.DravotoGoldPack1MonthSubscription:
				case Products.DravotoGoldPack1MonthSubscriptionA:
					return "dravoto-gold-pack-1-month-sb";
				case Products.DravotoGoldPack1YearSubscription:
				case Products.DravotoGoldPack1YearSubscriptionA:
					return "dravoto-gold-pack-6-month-sb";
				case Products.DravotoSuperSpeedPack1MonthSubscription:
				case Products.DravotoSuperSpeedPack1MonthSubscriptionB:
					return "dravoto-super-speed-pack-1-month-sb";
				case Products.DravotoSuperSpeedPack1YearSubscription:
				case Products.DravotoSuperSpeedPack1YearSubscriptionB:
					return "dravoto-super-speed-pack-6-month-sb";
				case Products.DravotoWebPack1MonthSubscription:
				case Products.DravotoWebPack1MonthSubscriptionB:
					return "dravoto-web-pack-1-month-sb";
				case Products.DravotoWebPack1YearSubscription:
				case Products.DravotoWebPack1YearSubscriptionB:
					return "dravoto-web-pack-6-month-sb";
				case Products.DravotoMegaPack1MonthSubscription:
				case Products.DravotoMegaPack1MonthSubscriptionEverywhere:
					return "dravoto-mega-pack-1-month-sb";
				case Products.DravotoMegaPack1YearSubscription:
				case Products.DravotoMegaPack1YearSubscriptionEverywhere:
					return "dravoto-mega-pack-6-months-sb";
				case Products.DravotoMP3_1MonthSubscription:
				case Products.DravotoMP3_1MonthSubscriptionA:
					return "dravoto-mp3-1-month-sb";
				case Products.DravotoMP3_1YearSubscription:
				case Products.DravotoMP3_1YearSubscriptionA:
					return "dravoto-mp3-6-month-sb";
				case Products.DravotoRemoveBranding1MonthSubscriptionA:
				case Products.DravotoRemoveBranding1MonthSubscription:
				case Products.DravotoVideoDownloaderRemoveBranding1MonthSubscription1MonthSaleB:
					return "dravoto-remove-branding-1-month-sb";
				case Products.DravotoVideoDownloaderRemoveBranding1YearSubscription:
				case Products.DravotoRemoveBranding1YearSubscription:
				case Products.DravotoRemoveBranding1YearSubscription1YearSaleB:
					return "dravoto-remove-branding-6-month-sb";
				// Promotion and trial products each get their own id, with no sharing, because
				// they also get separate subscription models.
				case Products.DravotoVideoDownloaderRemoveBranding1MonthSubscription1WeekTrial:
					return "dravoto-remove-branding-1-week-sub-promotion";
				case Products.DravotoVideoDownloaderRemoveBranding1MonthSubscription10Promo:
					return "dravoto-remove-branding-1-month-sub-promotion";
				case Products.DravotoVideoDownloaderRemoveBranding1MonthSubscription30Promo:
					return "dravoto-remove-branding-1-month-secondposition-sub-promotion";
				case Products.DravotoVideoDownloaderRemoveBranding1YearSubscription30Promo:
					return "dravoto-remove-branding-6-month-sub-promotion";
				case Products.DravotoSubtitlesPack1MonthSubscription:
				case Products.DravotoSubtitlesPack1MonthSubscriptionB:
					return "dravoto-subtitles-pack-1-month-sb";
				case Products.DravotoSubtitlesPack1YearSubscription:
				case Products.DravotoSubtitlesPack1YearSubscriptionB:
					return "dravoto-subtitles-pack-6-month-sb";
				case Products.DravotoSuperSale:
					return "dravotosupersale";
				case Products.DravotoSubtitlesPack1MonthSubscription1WeekTrial:
					return "dravoto-subtitles-pack-1-week-sub-promotion";
				case Products.DravotoSubtitlesPack1MonthSubscription10Promo:
					return "dravoto-subtitles-pack-1-month-sub-promotion";
				case Products.DravotoSubtitlesPack1MonthSubscription30Promo:
					return "dravoto-subtitles-pack-1-month-secondposition-sub-promotion";
				case Products.DravotoSubtitlesPack1YearSubscription30Promo:
					return "dravoto-subtitles-pack-6-months-sub-promotion";
				case Products.DravotoWebPack1MonthSubscription1WeekTrial:
					return "dravoto-web-pack-1-week-sub-promotion";
				case Products.DravotoWebPack1MonthSubscription10Promo:
					return "dravoto-web-pack-1-month-sub-promotion";
				case Products.DravotoWebPack1MonthSubscription30Promo:
					return "dravoto-web-pack-1-month-secondposition-sub-promotion";
				case Products.DravotoWebPack1YearSubscription30Promo:
					return "dravoto-web-pack-6-months-sub-promotion";
				case Products.DravotoMP3_1MonthSubscription1WeekTrial:
					return "dravoto-mp3-1-week-sub-promotion";
				case Products.DravotoMP3_1MonthSubscription10Promo:
					return "dravoto-mp3-1-month-sub-promotion";
				case Products.DravotoMP3_1MonthSubscription30Promo:
					return "dravoto-mp3-1-month-secondposition-sub-promotion";
				case Products.DravotoMP3_1YearSubscription30Promo:
					return "dravoto-mp3-6-months-sub-promotion";
				case Products.DravotoSuperSpeedPack1MonthSubscription1WeekTrial:
					return "dravoto-super-speed-pack-1-week-sub-promotion";
				case Products.DravotoSuperSpeedPack1MonthSubscription10Promo:
					return "dravoto-super-speed-pack-1-month-sub-promotion";
				case Products.DravotoSuperSpeedPack1MonthSubscription30Promo:
					return "dravoto-super-speed-pack-1-month-secondposition-sub-promotion";
				case Products.DravotoSuperSpeedPack1YearSubscription30Promo:
					return "dravoto-super-speed-pack-6-months-sub-promotion";
				case Products.DravotoGoldPack1MonthSubscription1WeekTrial:
					return "dravoto-gold-pack-1-week-sub-promotion";
				case Products.DravotoGoldPack1MonthSubscription10Promo:
					return "dravoto-gold-pack-1-month-sub-promotion";
				case Products.DravotoGoldPack1MonthSubscription30Promo:
					return "dravoto-gold-pack-1-month-secondposition-sub-promotion";
				case Products.DravotoGoldPack1YearSubscription30Promo:
					return "dravoto-gold-pack-6-months-sub-promotion";
				case Products.DravotoMegaPack1MonthSubscription1WeekTrial:
					return "dravoto-mega-pack-1-week-sub-promotion";
				case Products.DravotoMegaPack1MonthSubscription30Promo:
					return "dravoto-mega-pack-1-month-secondposition-sub-promotion";
				case Products.MegaPackLifetimeEverywhere:
					return "dravoto-mega-pack-lifetime";
				case Products.MegaPackSpecialOffer:
					return "dravoto-mega-pack-lifetime-sale";
				case Products.MegaPackLifetimeGiftCard:
					return "dravoto-mega-pack-lifetime-exit-offer";
				// This id is also the one the discount switch gives 19 to, so the link carries
				// both this id and that discount.
				case Products.MegaPackLifetimeGiftCard19Promo:
					return "dravoto-mega-pack-weekly-subscription-gift-card";
				case Products.MegaPack7DaysTrial:
					return "dravoto-mega-pack-1-week-trial";
				case Products.MegaPackOneMonth1MonthSubscription10Promo:
					return "dravoto-mega-pack-1-week-sub-promotion-10";
				// None throws InvalidOperationException. Any unmapped product throws
				// ArgumentOutOfRangeException, with "Product not found" passed as the parameter
				// name.
				case Products.None:
					throw new InvalidOperationException("Unknown product");
				default:
					throw new ArgumentOutOfRangeException("Product not found");
			}
		}
	}
}
