using Monetization.ViewModels;

namespace Monetization.Services.SuperSale
{
    /// <summary>
    /// Shows tests the view models the super sale service holds.
    /// </summary>
    public interface ISuperSalePackUiServiceSpy
    {
        ISuperSalePackStateViewModel ContainerViewModel { get; }
        IShoppingCartViewModel ShoppingCartViewModel { get; }
    }
}
