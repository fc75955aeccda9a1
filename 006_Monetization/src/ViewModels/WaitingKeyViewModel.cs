/*
 * Holds the two texts of the waiting-for-key view and a visibility flag. The texts are copied once
 * from the text provider when the object is built. Every set of IsVisible raises PropertyChanged,
 * even when the value does not change.
 */
using Monetization.Services.TextProviders;

namespace Monetization.ViewModels
{
    /// <summary>
    /// Shown while the key of a detected payment is fetched.
    /// </summary>
    public class WaitingKeyViewModel : ViewModelBase, IWaitingKeyViewModel
    {
        private bool _isVisible;

        public WaitingKeyViewModel(IWaitingKeyTextProvider textProvider)
        {
            TryingToActivateText = textProvider.TryingToActivateText;
            KeyHasBeenSentText = textProvider.KeyHasBeenSentText;
        }

        public string TryingToActivateText { get; }
        public string KeyHasBeenSentText { get; }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnPropertyChanged(() => IsVisible);
            }
        }
    }
}
