/*
 * Backs an embedded checkout page for the Fastspring in-app purchase and forwards each browser and
 * popup event from the view to InAppPaymentModel through commands. The page address comes from the
 * model's TargetLink, and the offer summary comes from the injected
 * ShoppingCartOfferDescriptionViewModel. When the page finishes opening, the model is told, the
 * loading animation is hidden and the view is scrolled down. An order completed in the popup only
 * sets FastspringOrderCompleted.
 */
using System;
using System.Drawing;
using System.Windows.Input;
using Common.Commands;
using Monetization.Model;
using Monetization.Services.TextProviders.InApp;

namespace Monetization.ViewModels
{
    public class FastspringInAppShoppingCartViewModel : ViewModelBase, IInAppPaymentViewModel
    {
        private readonly InAppPaymentModel _inAppPaymentModel;
        private readonly string _purchaseFormSource;
        private Point _scrollPosition;

        /// <summary>
        /// Starts true so the loading animation shows until InAppOpeningCompleted turns it off.
        /// </summary>
        private bool _isAnimationVisible = true;

        public FastspringInAppShoppingCartViewModel(
            IInAppPaymentTextProvider textProvider,
            InAppPaymentModel inAppPaymentModel,
            ShoppingCartOfferDescriptionViewModel offerDescription,
            string purchaseFormSource)
        {
            OfferDescription = offerDescription;
            _inAppPaymentModel = inAppPaymentModel;
            _purchaseFormSource = purchaseFormSource;
            Title = textProvider.Title;
        }

        public ICommand InAppOpeningCompletedCommand
        {
            get { return new DelegateCommand(InAppOpeningCompleted); }
        }

        private void InAppOpeningCompleted()
        {
            // Reports completion with a fixed tag and the purchase form source given to the
            // constructor, before the UI changes below.
            _inAppPaymentModel.LoadCompleted("FS", _purchaseFormSource);
            IsAnimationVisible = false;
            // Moves the view to x 0, y 100 through the bound ScrollPosition.
            ScrollPosition = new Point(0, 100);
        }

        public ICommand OpeningInterruptedCommand
        {
            // The method group is bound to the model instance when the command is built, and a new
            // command is built on each read.
            get { return new DelegateCommand(_inAppPaymentModel.InterruptOpeningInApp); }
        }

        public ICommand InAppOpeningStartedCommand
        {
            get { return new DelegateCommand(_inAppPaymentModel.StartOpeningInApp); }
        }

        public ICommand PaymentSystemSelectedCommand
        {
            get
            {
                return new DelegateCommand<string>(paymentSystem =>
                                                       { _inAppPaymentModel.SelectPaymentSystem(paymentSystem); });
            }
        }

        public ICommand InAppWindowClosedCommand
        {
            get { return new DelegateCommand(_inAppPaymentModel.InAppClosed); }
        }

        public ICommand PopupClosedCommand
        {
            get { return new DelegateCommand(_inAppPaymentModel.CloseInApp); }
        }

        public ICommand PopupOrderCompletedCommand
        {
            // Sets the flag without raising PropertyChanged, so bindings to
            // FastspringOrderCompleted are not refreshed by this change.
            get { return new DelegateCommand(() => FastspringOrderCompleted = true); }
        }

        public ICommand PaymentSystemChooseCommand
        {
            get { return new DelegateCommand<string>(paymentSystem => _inAppPaymentModel.PaymentSystemChoose(paymentSystem)); }
        }

        public ICommand HandleErrorCommand
        {
            get { return new DelegateCommand<string>(errorMessage => _inAppPaymentModel.HandleError(errorMessage)); }
        }

        public string Title { get; }

        public Uri TargetUrl
        {
            // A new Uri is parsed on each read. A relative or malformed TargetLink makes the Uri
            // constructor throw UriFormatException, and a null one makes it throw
            // ArgumentNullException.
            get { return new Uri(_inAppPaymentModel.TargetLink); }
        }

        public ICommand DocumentLoadedCommand
        {
            get { return new DelegateCommand<Uri>(DocumentLoadedCommandExecute); }
        }

        private void DocumentLoadedCommandExecute(Uri uri)
        {
            _inAppPaymentModel.DocumentLoaded(uri);
        }

        public bool FastspringOrderCompleted { get; private set; }

        public ShoppingCartOfferDescriptionViewModel OfferDescription { get; }

        public bool IsAnimationVisible
        {
            get { return _isAnimationVisible; }
            set
            {
                _isAnimationVisible = value;
                OnPropertyChanged(() => IsAnimationVisible);
            }
        }

        public Point ScrollPosition
        {
            get { return _scrollPosition; }
            set
            {
                _scrollPosition = value;
                OnPropertyChanged(() => ScrollPosition);
            }
        }
    }
}
