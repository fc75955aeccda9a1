using System;

namespace Common.Models
{
    /// <summary>
    /// Shows a popup's view; the host provides it.
    /// </summary>
    public interface IPresenter
    {
        event EventHandler PopupShown;
        void Close();
    }
}
