/*
 * Pins the texts that the monetization providers return to the resource strings. It checks which
 * provider a factory picks for a product or pack, and how some providers compose, order or format
 * those strings. Some providers depend on the offerwall split-test group, so facts set the group
 * through SplitTestsState before building them. A provider built under one group keeps its texts
 * after the group changes. Factories are also checked on unsupported input, which throws
 * NotSupportedException or ArgumentException.
 */
using System;
using System.Linq;
using Monetization.Payments;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.AdditionalItems;
using Monetization.Services.TextProviders.Checkout;
using Monetization.Services.TextProviders.InApp;
using Monetization.Services.TextProviders.KingLevel;
using Monetization.Services.TextProviders.PackFeatures;
using Monetization.Services.TextProviders.PackForms;
using Monetization.Services.TextProviders.PackInstalled;
using SplitTesting.Tests;
using Tests.Helpers;
using Xunit;
using Texts = Monetization.Resources.Monetization;

namespace Tests.Monetization
{
    public class TextProvidersTests
    {
        /// <summary>
        /// Builds a 9.95 USD one-time offer; only the product and pack vary between calls, and the
        /// pack defaults to the mega pack.
        /// </summary>
        private static IOffer Offer(Products product, PackType pack = PackType.MegaPack) =>
            new Offer(9.95m, product, pack, OfferType.OneTimeOfferRegularPriceUnlimited, Currency.Usd);

        [Fact]
        public void CheckoutTextsFollowTheProduct()
        {
            // Fixes the offerwall group so that the asserted trial description does not depend on
            // the group an earlier fact left set.
            SplitTestsState.UseOfferwallGroup(OfferwallOnSecondConversionSplitTest.Groups.Disabled);
            var factory = new CheckoutTextProviderFactory();

            // Assert.Same shows that the factory hands out shared static providers, chosen by
            // product: week trial, monthly subscription, premium support and lifetime.
            Assert.Same(CheckoutTextProvider.OneWeekTrial, factory.GetTextProvider(Offer(Products.OneWeekBtTp2)));
            Assert.Same(CheckoutTextProvider.MonthSubscription, factory.GetTextProvider(Offer(Products.SubscriptionMonthlyTp3)));
            Assert.Same(CheckoutTextProvider.PremiumSupportLifetime, factory.GetTextProvider(Offer(Products.PremiumSupport)));
            Assert.Same(CheckoutTextProvider.Lifetime, factory.GetTextProvider(Offer(Products.MegaPackLifetimeEverywhere)));

            var trial = CheckoutTextProvider.OneWeekTrial;
            // The trial description is the two-features title, then two feature lines each started
            // by "\n- ", then four line breaks, then the special-offer line.
            Assert.Equal($"{Texts.InappCheckoutTwoProductFeaturesTitle}\n- {Texts.FVCMegaPackFeatureNewDesign1}\n- {Texts.FVCMegaPackFeatureNewDesign2}\n\n\n\n{Texts.InappCheckoutSpecialOffer}",
                trial.Description);
            // The footer keeps the %price% placeholder rather than an already filled-in price.
            Assert.Contains("%price%", trial.CheckoutFooter);
            Assert.StartsWith($"{Texts.InappCheckoutAllProductFeaturesTitle}\n- {Texts.FVCMegaPackFeatureNewDesign1}\n- ", CheckoutTextProvider.Lifetime.Description);
            // The premium support provider lists four description features.
            Assert.Equal(4, ((PremiumSupportTextProvider)CheckoutTextProvider.PremiumSupportLifetime).DescriptionFeatures.Count);
            Assert.Equal(Texts.StripeCheckoutFailMessageBox, trial.ErrorPopupText);
        }

        [Fact]
        public void InAppHeadersFollowThePackOrTheOffer()
        {
            var factory = new InAppPaymentTextProviderFactory();

            // Lookup by pack covers the mega, web and super sale packs. Premium support is
            // reachable only through an offer; the pack overload throws for it.
            Assert.Equal(Texts.FVCMegaPackPurchaseHeader, factory.GetTextProvider(PackType.MegaPack).Title);
            Assert.Equal(Texts.FVCInstallDravotoVideoConverterWebPack, factory.GetTextProvider(PackType.WebPack).Title);
            Assert.Equal(Texts.FVCInstallDravotoVideoConverterSuperSalePack, factory.GetTextProvider(PackType.SuperSalePack).Title);
            Assert.Throws<NotSupportedException>(() => factory.GetTextProvider(PackType.PremiumSupport));
            Assert.Equal(Texts.FVCMegaPackPremiumSupportHeader, factory.GetTextProvider(Offer(Products.PremiumSupport, PackType.PremiumSupport)).Title);
            // For an offer, the product decides the header. The one-week trial and exit offer
            // products get their own headers, while OneWeekBtTp2 gets the regular mega pack
            // header. The web product on a gold pack is refused.
            Assert.Equal(Texts.MegaPackOneweekTrialPurchaseHeader, factory.GetTextProvider(Offer(Products.OneWeekTrialTp1)).Title);
            Assert.Equal(Texts.MegaPackExitOfferPurchaseHeader, factory.GetTextProvider(Offer(Products.ExitOfferTp4)).Title);
            Assert.Equal(Texts.FVCMegaPackPurchaseHeader, factory.GetTextProvider(Offer(Products.OneWeekBtTp2)).Title);
            Assert.Throws<NotSupportedException>(() => factory.GetTextProvider(Offer(Products.Web, PackType.GoldPack)));
        }

        [Fact]
        public void MegaPackFeaturesPutTheOfferwallFeatureFirstForItsGroup()
        {
            // The same provider type is built under both groups. The disabled-group instance is
            // built first and still reports eight features after the group is switched to enabled.
            SplitTestsState.UseOfferwallGroup(OfferwallOnSecondConversionSplitTest.Groups.Disabled);
            var disabled = new MegaPackEverywhereTrialFeaturesTextProvider();
            var newDesign = new MegaPackNewDesignFeaturesTextProvider();
            SplitTestsState.UseOfferwallGroup(OfferwallOnSecondConversionSplitTest.Groups.Enabled);
            var enabled = new MegaPackEverywhereTrialFeaturesTextProvider();

            // Under the disabled group the list has eight items led by feature 2. Under the
            // enabled group a ninth item, feature 11, comes first, and an extra-features title is
            // set.
            Assert.Equal(8, disabled.PackFeatures.Count);
            Assert.Equal(Texts.FVCMegaPackFeatureNewDesign2, disabled.PackFeatures[0]);
            Assert.Equal(Texts.FVCMegaPackFeatureNewDesign5, newDesign.PackFeatures[1]);
            Assert.Equal(9, enabled.PackFeatures.Count);
            Assert.Equal(Texts.FVCMegaPackFeatureNewDesign11, enabled.PackFeatures[0]);
            Assert.Equal(Texts.FVCMegaPackNewDesignExtraFeaturesTitle, enabled.ExtraFeaturesTitle);
            // The infinite pack has no features. The premium pack lists its features in the order
            // 1, 3, 2, 4 rather than by number.
            Assert.Empty(new InfinitePackFeaturesTextProvider().PackFeatures);
            Assert.Equal(new[] { Texts.FVDPremiumPackFeature1, Texts.FVDPremiumPackFeature3, Texts.FVDPremiumPackFeature2, Texts.FVDPremiumPackFeature4 },
                new PremiumPackFeaturesTextProvider().PackFeatures);
        }

        [Fact]
        public void PackFormsKeepOrReplaceTheOfferDescriptions()
        {
            var trial = new MegaPackEverywhereTrialFormsTextProvider();
            var newDesign = new MegaPackNewDesignFormsTextProvider();
            var everywhere = new MegaPackEverywhereNewDesignFormsTextProvider();
            var fvd = new FvdRemoveBrandingPackFormsTextProvider();

            // The trial forms use the trial subtitle for the week offer and leave the additional
            // purchase description null. The new design forms split the choose-plan text into two
            // rows.
            Assert.Equal(Texts.MegaPackOfferSubtitleTrial, trial.DescriptionTextForWeekSubscriptionOffer);
            Assert.Null(trial.PurchaseBodyAdditionalDescriptionText);
            Assert.Equal(Texts.ChooseSubscriptionPlanTextFirstRow, newDesign.DescriptionTextForUnlimitedOffer);
            Assert.Equal(Texts.ChooseSubscriptionPlanTextSecondRow, newDesign.AdditionalDescriptionTextForSubscriptionOffer);
            // The everywhere forms fill that format string with 80 as its only argument.
            Assert.Equal(string.Format(Texts.FsAdvancedSubscriptionChoosePlanTextFirstRow, 80), everywhere.PurchaseBodyDescriptionText);
            Assert.Equal(Texts.DescriptionTextForMonthSubscriptionOffer, fvd.DescriptionTextForMonthSubscriptionOffer);
            // The infinite pack keeps the regular pay-with-card label, while the remove-branding
            // forms relabel the same button as buy.
            Assert.Equal(Texts.PayWithCardButtonText, new InfinitePackFormsTextProvider().PayWithCardButtonText);
            Assert.Equal(Texts.BuyButtonText, fvd.PayWithCardButtonText);
            // The everywhere factory creates the trial forms provider, and the plain mega pack
            // factory creates the new design feature texts.
            Assert.IsType<MegaPackEverywhereTrialFormsTextProvider>(new MegaPackEverywhereTextProvidersFactory().CreatePackFormsTextProvider());
            Assert.IsType<MegaPackNewDesignFeaturesTextProvider>(new MegaPackTextProvidersFactory().CreatePackFeaturesTextProvider());
        }

        [Fact]
        public void InstalledPackTextsNameThePack()
        {
            // The pack name replaces %PackName% in both the title and the text, so neither keeps
            // the placeholder.
            var generic = new PackInstalledTextProvider("Web Pack");

            Assert.Equal(Texts.PackInstalledWindowTitle.Replace("%PackName%", "Web Pack"), generic.PackInstalledWindowTitle);
            Assert.DoesNotContain("%PackName%", generic.PackInstalledWindowText);
            // The generic button text is the common OK string; the mega pack uses its own success
            // button text from the common resources.
            Assert.Equal(global::Common.DravotoCommon.OK, generic.PackInstalledButtonText);
            Assert.Equal(global::Common.DravotoCommon.MegaPackInstalledSuccessButton, new MegaPackInstalledTextProvider().PackInstalledButtonText);
            Assert.Equal(Texts.FVCGoldPackInstalled, new GoldPackInstalledTextProvider().PackInstalledWindowTitle);
            Assert.Equal(Texts.MsgSuperSalePackActivatedText, new SuperSalePackInstalledTextProvider().PackInstalledWindowText);
        }

        [Fact]
        public void KeyValidationTextsDefaultToTheResourcesAndThankForThePack()
        {
            // Given only the thank-you text, the provider falls back to resource messages for the
            // rest and returns an empty string for the already-installed text.
            var defaults = new KeyValidationTextProvider("Thanks!");
            // The nine texts go in constructor order. PackName, set by the initializer after
            // construction, still replaces %PackName% in the thank-you text, giving "Thank you for
            // Mega Pack".
            var alreadyHaveKey = new AlreadyHaveKeyTextProvider("Key", "Enter it", "Thank you for %PackName%", "Illegal", "Activated", "Installed",
                "Write to us", "Key or e-mail", "Expired") { PackName = "Mega Pack" };

            Assert.Equal(Texts.EmptyKeyMessage, defaults.KeyInstructionsText);
            Assert.Equal("Thanks!", defaults.ThankYouText);
            Assert.Equal(string.Empty, defaults.HasAlreadyInstalledOnCurrentPcText);
            Assert.Equal(Texts.KeyHasExpiredText, defaults.KeyHasExpiredText);
            Assert.Equal("Thank you for Mega Pack", alreadyHaveKey.ThankYouText);
        }

        [Fact]
        public void OfferAndPopupTextsComeFromTheResources()
        {
            // The arguments are pack name, discount 50, price 19.95 and currency sign. The
            // discount fills the pack-offer format, and the price appears as "19.95" ahead of the
            // sign in the only-today format.
            var giraffe = new GiraffeOfferTextProvider("Mega Pack", 50, 19.95m, "$");
            var kingLevel = new KingLevelFormsTextProvider();

            Assert.Equal(string.Format(Texts.DiscountForThisPack, 50), giraffe.PackOffer);
            Assert.Equal(string.Format(Texts.OnlyToday, "19.95", "$"), giraffe.OfferText);
            // The king level forms list four pack features.
            Assert.Equal(4, kingLevel.KingPackFeatures.Count);
            Assert.Equal(Texts.KingPackHeader, kingLevel.KingPackHeader);
            Assert.Equal(Texts.SlowSpeedAttentionPopupHeaderText, new SlowSpeedAttentionPopupTextProvider().Header);
            Assert.Equal(Texts.FVDUnlimitedDownloadsGiftButtonText, new UnlimitedDownloadsGiftTextProvider().GiftButtonText);
            Assert.Equal(Texts.SurveyAfterOfferVariant5, new SurveyAfterOfferTextProvider().Variant5);
            Assert.Equal(Texts.FVDPremiumPackVideoDurationConstraintBodyText_2_bold, new VideoDurationConstraintTextProvider().VideoDurationConstraintBodyText2Bold);
            Assert.Equal(Texts.FACInfinitePackAudioDurationConstraintHeader, new AudioDurationConstraintTextProvider().AudioDurationConstraintHeader);
            Assert.Equal(Texts.WaitingKeyKeyHasBeenSentText, new WaitingKeyTextProvider().KeyHasBeenSentText);
            // The button provider returns its constructor text as the offer text.
            Assert.Equal("Buy", new MegaPackButtonTextProvider("Buy").OfferText);
        }

        [Fact]
        public void OnlyTheThreeAddOnsHaveAdditionalItemTexts()
        {
            // The factory covers the download insurance, technical support and program activation
            // key products. Any other product throws ArgumentException with the product name in
            // the message.
            var factory = new AdditionalItemTextProviderFactory();

            Assert.Equal(Texts.DownloadInsuranceServiceStripeShoppingCartTitle, factory.GetTextProvider(Products.DownloadInsuranceService).Title);
            Assert.Equal(Texts.TechnicalSupportStripeShoppingCartDescription, factory.GetTextProvider(Products.TechnicalSupport).Description);
            Assert.IsType<ProgramActivationKeyTextProvider>(factory.GetTextProvider(Products.ProgramActivationKey));
            Assert.Equal("product Web is not additional item!", Assert.Throws<ArgumentException>(() => factory.GetTextProvider(Products.Web)).Message);
        }
    }
}
