/*
 * Builds the exit-offer window texts once, in the constructor. It picks either a premium-support
 * variant or a standard variant by calling the supplied predicate. First it aligns the calling
 * thread's UI culture with the WPF dispatcher thread, so the resource lookups return the
 * application's language. Both variants put the currency sign into the second subheader part. The
 * feature list has four entries for premium support and five otherwise.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using Monetization.Payments;

namespace Monetization.Services.TextProviders.KingLevel
{
    public class ExitOfferTextProvider : IExitOfferTextProvider
    {
        public ExitOfferTextProvider
        (
            Currency currency,
            Func<bool> isNeedToShowPremiumSupportExitWindow
        )
        {
            // Application.Current is null when no WPF application is running; the thread then
            // keeps its own culture.
            if (Application.Current != null)
            {
                // This must happen before any resource read below, because those reads use the
                // current UI culture. The change stays on the calling thread after the constructor
                // returns.
                Thread.CurrentThread.CurrentUICulture = Application.Current.Dispatcher.Thread.CurrentUICulture;
            }

            // The predicate is invoked once per text group, four times in all. If its answer
            // changes between calls, the texts can mix variants.
            if (isNeedToShowPremiumSupportExitWindow.Invoke())
            {
                PurchaseHeader = Resources.Monetization.FVCMegaPackPremiumSupportHeader;
            }
            else
            {
                PurchaseHeader = Resources.Monetization.FVCMegaPackPurchaseHeader;
            }

            OfferHeader = Resources.Monetization.ExitOfferHeader;

            if (isNeedToShowPremiumSupportExitWindow.Invoke())
            {
                OfferSubheaderPart1 = Resources.Monetization.PremiumSupportExitOfferSubheaderPart1;
                // ToCurrencySign fills the template's {0}; any higher placeholder index in the
                // template would throw FormatException.
                OfferSubheaderPart2 = string.Format(
                    Resources.Monetization.PremiumSupportExitOfferSubheaderPart2,
                    currency.ToCurrencySign());
                OfferSubheaderPart3 = Resources.Monetization.PremiumSupportExitOfferSubheaderPart3;
            }
            else
            {
                OfferSubheaderPart1 = Resources.Monetization.ExitOfferSubheaderPart1;
                OfferSubheaderPart2 = string.Format(
                    Resources.Monetization.ExitOfferSubheaderPart2,
                    currency.ToCurrencySign());
                OfferSubheaderPart3 = Resources.Monetization.ExitOfferSubheaderPart3;
            }

            if (isNeedToShowPremiumSupportExitWindow.Invoke())
            {
                OfferFeatures = new List<string>
                {
                    Resources.Monetization.PremiumSupportExitOfferSubheaderFeature1,
                    Resources.Monetization.PremiumSupportExitOfferSubheaderFeature2,
                    Resources.Monetization.PremiumSupportExitOfferSubheaderFeature3,
                    Resources.Monetization.PremiumSupportExitOfferSubheaderFeature4
                };
            }
            else
            {
                OfferFeatures = new List<string>
                {
                    Resources.Monetization.ExitOfferSubheaderFeature1,
                    Resources.Monetization.ExitOfferSubheaderFeature2,
                    Resources.Monetization.ExitOfferSubheaderFeature3,
                    Resources.Monetization.ExitOfferSubheaderFeature4,
                    Resources.Monetization.ExitOfferSubheaderFeature5
                };
            }

            if (isNeedToShowPremiumSupportExitWindow.Invoke())
            {
                OfferFooterHeader = Resources.Monetization.PremiumSupportExitOfferFooterHeader;
            }
            else
            {
                OfferFooterHeader = Resources.Monetization.ExitOfferFooterHeader;
            }

            // The button labels are the same in both variants.
            PayPalButtonText = Resources.Monetization.PayPalButtonText;
            PayWithCardButtonText = Resources.Monetization.BuyButtonText;
        }

        public string PurchaseHeader { get; }
        public string OfferHeader { get; }
        public string OfferSubheaderPart1 { get; }
        public string OfferSubheaderPart2 { get; }
        public string OfferSubheaderPart3 { get; }

        public List<string> OfferFeatures { get; }

        public string OfferFooterHeader { get; }

        public string PayPalButtonText { get; }
        public string PayWithCardButtonText { get; }
    }
}
