/*
 * Container of a super sale pack's offer and key entry. SwitchTo changes which one is shown, and a
 * close click raises an event.
 */
using System;

namespace Monetization.ViewModels
{
    public interface ISuperSalePackStateViewModel
    {
        event Action OnCloseClicked;
        ISingleOfferViewModel OfferViewModel { get; set; }
        IEnterKeyViewModel EnterKeyViewModel { get; set; }
        void SwitchTo(IViewModelWithVisibility viewModel);
    }
}
