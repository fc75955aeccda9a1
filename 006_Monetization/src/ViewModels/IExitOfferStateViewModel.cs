/*
 * Container of the exit offer's screens: the offer, key entry and waiting for a key. SwitchTo
 * changes which one is shown, and a close click raises an event.
 */
using System;

namespace Monetization.ViewModels
{
    public interface IExitOfferStateViewModel
    {
        event Action OnCloseClicked;
        ISingleOfferViewModel OfferViewModel { get; set; }
        IEnterKeyViewModel EnterKeyViewModel { get; set; }
        IWaitingKeyViewModel WaitingKeyViewModel { get; set; }
        void SwitchTo(IViewModelWithVisibility viewModel);
    }
}
