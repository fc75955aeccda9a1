namespace Monetization.ViewModels
{
    /// <summary>
    /// The shopping cart shown beside an offer.
    /// </summary>
    public interface IShoppingCartViewModel
    {
    }
}
