/*
 * The wait for a fetched key; only its visibility is part of this contract.
 */
namespace Monetization.ViewModels
{
    public interface IWaitingKeyViewModel : IViewModelWithVisibility
    {
    }
}
