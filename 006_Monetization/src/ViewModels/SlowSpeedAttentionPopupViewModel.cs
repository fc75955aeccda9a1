/*
 * Runs a popup about slow speed that either opens an offer or lets the user continue, and it
 * closes itself through the presenter in both cases. Showing the offer closes the popup first and
 * then calls the showOffer callback from the creator; continuing raises ContinueButtonClicked
 * before closing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Common.Commands;
using Common.Models;
using Monetization.Services.TextProviders;

namespace Monetization.ViewModels
{
    public class SlowSpeedAttentionPopupViewModel : ViewModelBase
    {
        private readonly IPresenter _presenter;
        private readonly Action _showOffer;

        public ISlowSpeedAttentionPopupTextProvider TextProvider { get; }

        public SlowSpeedAttentionPopupViewModel(
            IPresenter presenter,
            ISlowSpeedAttentionPopupTextProvider textProvider,
            Action showOffer)
        {
            _presenter = presenter;
            _showOffer = showOffer;

            TextProvider = textProvider;
            _presenter.PopupShown += delegate {};
        }

        public event Action ContinueButtonClicked;

        private ICommand _showOfferCommand;

        public ICommand ShowOfferCommand
        {
            get
            {
                // Created on first read and reused afterwards.
                return _showOfferCommand ?? (_showOfferCommand = new DelegateCommand(
                    ExecuteShowOfferCommand));
            }
        }

        private ICommand _continueCommand;

        public ICommand ContinueCommand
        {
            get
            {
                return _continueCommand ?? (_continueCommand = new DelegateCommand(
                    ExecuteContinueCommand));
            }
        }

        private void ExecuteShowOfferCommand()
        {
            // Closing comes first, so the offer is opened with this popup already dismissed.
            _presenter.Close();
            _showOffer();
        }

        private void ExecuteContinueCommand()
        {
            ContinueButtonClicked?.Invoke();
            _presenter.Close();
        }
    }
}
