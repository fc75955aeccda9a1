/*
 * Creates the three view models a super sale pack shows: its container, its offer and key entry.
 */
using Monetization.ViewModels;

namespace Monetization.Services.SuperSale
{
    public interface ISuperSalePackViewModelsFactory
    {
        ISuperSalePackStateViewModel CreatePackContainerViewModel();
        ISingleOfferViewModel CreateOfferViewModel();
        IEnterKeyViewModel CreateEnterKeyViewModel();
    }
}
