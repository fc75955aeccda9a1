using System;
using System.ComponentModel;
using Common.Tools;

namespace Monetization.ViewModels
{
    /// <summary>
    /// Key entry: the key with a change notice, the result of its check and the links around it.
    /// </summary>
    public interface IEnterKeyViewModel : IViewModelWithVisibility, INotifyPropertyChanged
    {
        event Action<string> OnAcceptButtonClicked;
        event EventHandler OnGetKeyLinkClicked;
        event EventHandler OnReactivateKeyClicked;
        event EventHandler OnEnterKeyButtonClicked;
        event EventHandler OnGetFreeKeyClicked;
        string Key { get; set; }
        KeyValidationResult KeyValidationResult { get; set; }
        bool AllowPressKey { get; set; }
        bool IsEnterKeyFieldDisabled { get; set; }
    }
}
