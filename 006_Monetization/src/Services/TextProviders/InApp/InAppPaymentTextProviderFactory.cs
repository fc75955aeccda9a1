/*
 * Maps a pack to a new in-app payment title provider. The PackType overload covers five packs. The
 * IOffer overload also handles PremiumSupport and passes the offer to the mega-pack provider, so
 * its title depends on the product.
 */
using System;
using Common.Annotations;
using Monetization.Payments;
using Monetization.Resources;

namespace Monetization.Services.TextProviders.InApp
{
    public class InAppPaymentTextProviderFactory : IInAppPaymentTextProviderFactory
    {
        public IInAppPaymentTextProvider GetTextProvider(PackType packType)
        {
            switch (packType)
            {
                case PackType.KingLevel:
                    return new KingLevelInAppPaymentTextProvider();
                case PackType.SuperSale:
                    return new SuperSalePackInAppPaymentTextProvider();
                case PackType.RemoveBranding:
                    return new RemoveBrandingInAppPaymentTextProvider();
                case PackType.Web:
                    return new WebPackInAppPaymentTextProvider();
                case PackType.MegaPack:
                    return new MegaPackInAppPaymentTextProvider();
                default:
                    // PremiumSupport and any other unlisted pack type throw NotSupportedException
                    // in this overload.
                    throw new NotSupportedException();
            }
        }

        [CanBeNull]
        public IInAppPaymentTextProvider GetTextProvider(IOffer offer)
        {
            switch (offer.Pack)
            {
                case PackType.KingLevel:
                    return new KingLevelInAppPaymentTextProvider();
                case PackType.SuperSale:
                    return new SuperSalePackInAppPaymentTextProvider();
                case PackType.RemoveBranding:
                    return new RemoveBrandingInAppPaymentTextProvider();
                case PackType.Web:
                    return new WebPackInAppPaymentTextProvider();
                case PackType.MegaPack:
                    // The offer is passed in so that the mega-pack title is chosen from
                    // offer.Product.
                    return new MegaPackInAppPaymentTextProvider(offer);
                case PackType.PremiumSupport:
                    return new PremiumSupportInAppPaymentTextProvider();
                default:
                    // Packs not listed, including any new PackType value, throw
                    // NotSupportedException here too.
                    throw new NotSupportedException();
            }
        }
    }
}
