/*
 * Picks the title and description texts that belong to a given product.
 */
using Monetization.Payments;

namespace Monetization.Services.TextProviders.AdditionalItems
{
    public interface IAdditionalItemTextProviderFactory
    {
        IAdditionalItemTextProvider GetTextProvider(Products product);
    }
}
