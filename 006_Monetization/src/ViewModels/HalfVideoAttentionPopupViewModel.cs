/*
 * Drives a two-choice popup about a half-length video. One command records that full-video
 * conversion was chosen and the other records that it was not; both then close the popup through
 * the navigator. The choice is left in ConvertFullVideoButtonClicked for the code that opened the
 * popup to read.
 */
using System.Windows.Input;
using Common.Commands;
using Common.Models;
using Common.Services;

namespace Monetization.ViewModels
{
    public class HalfVideoAttentionPopupViewModel : ViewModelBase
    {
        private readonly INavigator _navigator;

        public HalfVideoAttentionPopupViewModel(INavigator navigator)
        {
            _navigator = navigator;
        }

        private ICommand _continueCommand;

        public ICommand ContinueCommand
        {
            get
            {
                // Each command is created on its first read and reused afterwards.
                return _continueCommand ?? (_continueCommand = new DelegateCommand(
                    ExecuteContinueCommand));
            }
        }

        private ICommand _convertFullVideoCommand;

        public ICommand ConvertFullVideoCommand
        {
            get
            {
                return _convertFullVideoCommand ?? (_convertFullVideoCommand = new DelegateCommand(
                    ExecuteConvertFullVideoCommand));
            }
        }

        private ICommand _viewLoadedCommand;

        public ICommand WindowLoadedCommand
        {
            get
            {
                return _viewLoadedCommand ?? (_viewLoadedCommand = new DelegateCommand(
                    ExecuteWindowLoadedCommand));
            }
        }

        public bool ConvertFullVideoButtonClicked { get; set; }

        private void ExecuteWindowLoadedCommand()
        {
        }

        private void ExecuteConvertFullVideoCommand()
        {
            // The flag is set before CloseByInstance, so it already holds the choice by the time
            // the popup closes.
            ConvertFullVideoButtonClicked = true;
            _navigator.CloseByInstance(this);
        }

        private void ExecuteContinueCommand()
        {
            ConvertFullVideoButtonClicked = false;
            _navigator.CloseByInstance(this);
        }
    }
}
