/*
 * Maps a product to a new title-and-description provider for one of three additional shopping-cart
 * items; every call creates a fresh instance.
 */
using System;
using Monetization.Payments;
using Monetization.Resources;

namespace Monetization.Services.TextProviders.AdditionalItems
{
    public class AdditionalItemTextProviderFactory : IAdditionalItemTextProviderFactory
    {
        public IAdditionalItemTextProvider GetTextProvider(Products product)
        {
            switch (product)
            {
                case Products.ProgramActivationKey:
                    return new ProgramActivationKeyTextProvider();
                case Products.DownloadInsuranceService:
                    return new DownloadInsuranceServiceTextProvider();
                case Products.TechnicalSupport:
                    return new TechnicalSupportTextProvider();
                // Any other product throws ArgumentException; for example, Products.Sale gives the
                // message "product Sale is not additional item!".
                default:
                    throw new ArgumentException(string.Format("{0} {1} is not additional item!", "product", product));
            }
        }
    }
}
