/*
 * Holds the key, the result of its last check and the flags the view binds to. Setting Key clears
 * the result, so Message falls back to the instructions and CanAcceptKey to false until a new
 * result is set from outside. Setting the result raises change notices for Message, CanAcceptKey
 * and IsReactivateKeyVisible, which are all derived from it. The commands only raise events.
 * Accept and enter-key raise theirs only while the current result allows accepting.
 */
using System;
using System.Windows.Input;
using Common.Commands;
using Common.Tools;
using Monetization.Services.TextProviders;

namespace Monetization.ViewModels
{
    /// <summary>
    /// Key entry. The message follows the last validation result; the key can be accepted only when
    /// that result allows it.
    /// </summary>
    public class EnterKeyViewModel : ViewModelBase, IEnterKeyViewModel
    {
        private readonly IKeyValidationTextProvider _textProvider;
        private string _key = string.Empty;
        /// <summary>
        /// Null until a check result is set, and reset to null each time the key changes.
        /// </summary>
        private KeyValidationResult _keyValidationResult;
        /// <summary>
        /// Starts true and changes only through its setter.
        /// </summary>
        private bool _allowPressKey = true;
        private bool _isEnterKeyFieldDisabled;
        private bool _isVisible;

        public EnterKeyViewModel(IKeyValidationTextProvider textProvider)
        {
            _textProvider = textProvider;
        }

        public event Action<string> OnAcceptButtonClicked;
        public event EventHandler OnGetKeyLinkClicked;
        public event EventHandler OnReactivateKeyClicked;
        public event EventHandler OnEnterKeyButtonClicked;
        public event EventHandler OnGetFreeKeyClicked;

        public string Key
        {
            get { return _key; }
            set
            {
                _key = value;
                // Because the result is cleared here, an old verdict never stays attached to a new
                // key. This setter also sends the notices for Message and CanAcceptKey, before
                // Key's own notice.
                KeyValidationResult = null;
                OnPropertyChanged(() => Key);
            }
        }

        public KeyValidationResult KeyValidationResult
        {
            get { return _keyValidationResult; }
            set
            {
                _keyValidationResult = value;
                // Message, CanAcceptKey and IsReactivateKeyVisible read this field, so each gets a
                // notice here. Without these notices, a bound view would keep showing their old
                // values.
                OnPropertyChanged(() => KeyValidationResult);
                OnPropertyChanged(() => Message);
                OnPropertyChanged(() => CanAcceptKey);
                OnPropertyChanged(() => IsReactivateKeyVisible);
            }
        }

        public bool AllowPressKey
        {
            get { return _allowPressKey; }
            set
            {
                _allowPressKey = value;
                OnPropertyChanged(() => AllowPressKey);
            }
        }

        public bool IsEnterKeyFieldDisabled
        {
            get { return _isEnterKeyFieldDisabled; }
            set
            {
                _isEnterKeyFieldDisabled = value;
                OnPropertyChanged(() => IsEnterKeyFieldDisabled);
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnPropertyChanged(() => IsVisible);
            }
        }

        /// <summary>
        /// A null result gives false; only a result that allows accepting gives true.
        /// </summary>
        public bool CanAcceptKey => KeyValidationResult?.CanAcceptKey == true;

        /// <summary>
        /// A null result hides it, as does any result not marked as activated on another PC.
        /// </summary>
        public bool IsReactivateKeyVisible => KeyValidationResult?.IsKeyActivatedOnOtherPc == true;

        /// <summary>
        /// The instructions until a key is checked, then the message for the check's result.
        /// </summary>
        public string Message
        {
            get
            {
                var result = KeyValidationResult;
                // A null result, or one whose Key is null or empty, counts as not yet checked.
                if (string.IsNullOrEmpty(result?.Key))
                {
                    return _textProvider.KeyInstructionsText;
                }

                // The flags are tested in a fixed order. A result both installed on this PC and
                // expired shows the installed text, and an expired key also activated elsewhere
                // shows the expired text.
                if (result.IsKeyInstalledOnCurrentPc)
                {
                    return _textProvider.HasAlreadyInstalledOnCurrentPcText;
                }

                if (result.IsKeyExpired)
                {
                    return _textProvider.KeyHasExpiredText;
                }

                if (result.IsKeyActivatedOnOtherPc)
                {
                    return _textProvider.HasAlreadyBeenActivatedText;
                }

                // With none of the three flags set, the verdict decides. For example, a result
                // with CanAcceptKey true shows ThankYouText, and the same result with it false
                // shows IllegalKeyText.
                return result.CanAcceptKey ? _textProvider.ThankYouText : _textProvider.IllegalKeyText;
            }
        }

        public string EnterKeyOrEmailText => _textProvider.EnterKeyOrEmailText;

        public string UnsuccessfulCaseHandlingInstructionsText => _textProvider.UnsuccessfulCaseHandlingInstructionsText;

        public ICommand AcceptCommand
        {
            // Ignores the click unless the current result allows accepting, and passes the key as
            // it is at the moment of the click.
            get { return new DelegateCommand(() => { if (CanAcceptKey) OnAcceptButtonClicked?.Invoke(Key); }); }
        }

        public ICommand EnterKeyCommand
        {
            // Same guard as AcceptCommand, but raises a sender-style event without the key.
            get { return new DelegateCommand(() => { if (CanAcceptKey) OnEnterKeyButtonClicked?.Invoke(this, EventArgs.Empty); }); }
        }

        public ICommand GetKeyCommand
        {
            // This command and the two below raise their events whatever the check result is.
            get { return new DelegateCommand(() => OnGetKeyLinkClicked?.Invoke(this, EventArgs.Empty)); }
        }

        public ICommand ReactivateKeyCommand
        {
            get { return new DelegateCommand(() => OnReactivateKeyClicked?.Invoke(this, EventArgs.Empty)); }
        }

        public ICommand GetFreeKeyCommand
        {
            get { return new DelegateCommand(() => OnGetFreeKeyClicked?.Invoke(this, EventArgs.Empty)); }
        }
    }
}
