/*
 * An offer that can be shown or hidden. It reports PayPal and card clicks together with the offer,
 * and already-have-key clicks without it.
 */
using System;
using Monetization.Payments;

namespace Monetization.ViewModels
{
    public interface ISingleOfferViewModel : IViewModelWithVisibility
    {
        event Action<IOffer> OnPayPalButtonClicked;
        event Action<IOffer> OnPayWithCardButtonClicked;
        event Action OnAlreadyHaveKeyButtonClicked;
        IOffer Offer { get; }
    }
}
