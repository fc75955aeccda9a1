namespace Common.Services
{
    /// <summary>
    /// Opens and closes the view of a view model; the host provides it.
    /// </summary>
    public interface INavigator
    {
        void NavigateTo(object viewModel);
        void CloseByInstance(object viewModel);
    }
}
