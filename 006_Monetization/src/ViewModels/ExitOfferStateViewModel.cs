/*
 * Hosts the exit-offer dialog's three content panes (offer, key entry and key waiting) and makes
 * exactly one of them visible each time SwitchTo runs. Callers assign the pane view models and
 * then call SwitchTo with one of them. SwitchTo checks that the target is a member, hides every
 * non-null pane and then shows the target. The close command only raises OnCloseClicked and leaves
 * the closing itself to subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common.Commands;

namespace Monetization.ViewModels
{
    public class ExitOfferStateViewModel : ViewModelBase, IExitOfferStateViewModel, ISuperSalePackStateViewModel
    {
        public event Action OnCloseClicked;
        private bool _isCloseButtonVisible = true;

        public ExitOfferStateViewModel(string title)
        {
            Title = title;
        }

        public string Title { get; }

        public ISingleOfferViewModel OfferViewModel { get; set; }
        public IEnterKeyViewModel EnterKeyViewModel { get; set; }
        public IWaitingKeyViewModel WaitingKeyViewModel { get; set; }

        public ICommand CloseCommand
        {
            get
            {
                // A new command is built on each read of this property; invoking it does nothing
                // when OnCloseClicked has no subscribers.
                return new DelegateCommand(() =>
                {
                    OnCloseClicked?.Invoke();
                });
            }
        }

        public bool IsCloseButtonVisible
        {
            get { return _isCloseButtonVisible; }
            set
            {
                _isCloseButtonVisible = value;
                OnPropertyChanged(() => IsCloseButtonVisible);
            }
        }

        /// <summary>
        /// Virtual so a subclass can change the set of panes that SwitchTo validates against and
        /// hides; entries are null for any pane that was never assigned.
        /// </summary>
        protected virtual IEnumerable<IViewModelWithVisibility> GetContentViewModels()
        {
            return new IViewModelWithVisibility[]
                       {
                           OfferViewModel,
                           EnterKeyViewModel,
                           WaitingKeyViewModel
                       };
        }

        public void SwitchTo(IViewModelWithVisibility viewModel)
        {
            var contentViewModels = GetContentViewModels().ToArray();

            // Checked before anything is hidden, so an unknown target throws and leaves every
            // pane's visibility unchanged.
            if (!contentViewModels.Contains(viewModel))
            {
                throw new ArgumentException("This view model does not contain view model to switch");
            }

            HideViewModels(contentViewModels);
            viewModel.IsVisible = true;
            OnPropertyChanged(() => Title);
        }

        private void HideViewModels(IEnumerable<IViewModelWithVisibility> viewModels)
        {
            foreach (var viewModel in viewModels)
            {
                // Unassigned panes are null and are skipped rather than dereferenced.
                if (viewModel != null) viewModel.IsVisible = false;
            }
        }
    }
}
