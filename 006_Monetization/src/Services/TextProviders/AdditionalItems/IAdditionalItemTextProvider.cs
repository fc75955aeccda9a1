/*
 * Gives one additional item's title and description texts.
 */
namespace Monetization.Services.TextProviders.AdditionalItems
{
    public interface IAdditionalItemTextProvider
    {
        string Title { get; }
        string Description { get; }
    }
}
