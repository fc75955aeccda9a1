namespace Common.DravotoDialogs
{
    /// <summary>
    /// Shows the host's notification dialog, such as the one after a successful activation.
    /// </summary>
    public interface INotifyDialogShower
    {
        void Show();
    }
}
