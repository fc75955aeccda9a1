/*
 * Runs a popup that warns about a paid feature and offers three exits: open the offer, continue,
 * or close. Each exit sends its own analytics event through the analytics sender and closes the
 * popup through the presenter; continue and close also raise their public events first. Showing
 * the offer closes the popup and then calls the showOffer callback supplied by the creator. A show
 * event is sent each time the presenter raises PopupShown.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Common.Commands;
using Common.Models;
using Monetization.Services;

namespace Monetization.ViewModels
{
    public class PaidFunctionalityAttentionPopupViewModel : ViewModelBase, IPaidFunctionalityAttentionPopupViewModel
    {
        private readonly IPresenter _presenter;
        private readonly IPaidFunctionalityAttentionPopupAnalyticsSender _analyticsSender;
        private readonly Action _showOffer;

        public IPaidFunctionalityAttentionPopupTextProvider TextProvider { get; }

        public IPaidFunctionalityAttentionPopupThumbnailProvider ThumbnailProvider { get; }

        public PaidFunctionalityAttentionPopupStartupLocation StartupLocation { get; }

        public PaidFunctionalityAttentionPopupViewModel(
            IPresenter presenter,
            IPaidFunctionalityAttentionPopupTextProvider textProvider,
            IPaidFunctionalityAttentionPopupThumbnailProvider thumbnailProvider,
            IPaidFunctionalityAttentionPopupAnalyticsSender analyticsSender,
            PaidFunctionalityAttentionPopupStartupLocation startupLocation,
            Action showOffer)
        {
            _presenter = presenter;
            _analyticsSender = analyticsSender;
            _showOffer = showOffer;

            TextProvider = textProvider;
            ThumbnailProvider = thumbnailProvider;
            StartupLocation = startupLocation;
            // Subscribed in the constructor, so every PopupShown this presenter raises after
            // construction sends one show event.
            _presenter.PopupShown += (sender, args) => _analyticsSender.SendShowPopupEvent();
        }

        public event Action ContinueButtonClicked;
        public event Action CloseButtonClicked;

        private ICommand _showOfferCommand;

        public ICommand ShowOfferCommand
        {
            get
            {
                // Commands are created on their first read and reused afterwards.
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

        private ICommand _closeCommand;

        public ICommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new DelegateCommand(
                    ExecuteCloseCommand));
            }
        }

        private void ExecuteShowOfferCommand()
        {
            // The offer callback runs only after the popup is closed, so the offer opens with this
            // popup already dismissed.
            _analyticsSender.SendRemoveBrandingClickEvent();
            _presenter.Close();
            _showOffer();
        }

        private void ExecuteContinueCommand()
        {
            // Subscribers are notified before the analytics event is sent and before the popup
            // closes.
            ContinueButtonClicked?.Invoke();
            _analyticsSender.SendContinueClickEvent();
            _presenter.Close();
        }

        private void ExecuteCloseCommand()
        {
            CloseButtonClicked?.Invoke();
            _analyticsSender.SendClosePopupEvent();
            _presenter.Close();
        }
    }
}
