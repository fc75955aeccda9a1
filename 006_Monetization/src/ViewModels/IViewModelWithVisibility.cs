/*
 * Lets a container show or hide a view model through its visibility flag.
 */
namespace Monetization.ViewModels
{
    public interface IViewModelWithVisibility
    {
        bool IsVisible { get; set; }
    }
}
