/*
 * Hosts the super-sale purchase dialog's two panes, the offer and key entry, and shows one at a
 * time through SwitchTo. SwitchTo rejects a pane that is not one of the two, hides every assigned
 * pane, shows the target and raises a Title change. Title is read from the text provider's
 * PurchaseHeader on each access. The close command only raises OnCloseClicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common.Commands;
using Monetization.Services.TextProviders.PackForms;

namespace Monetization.ViewModels
{
    public class SuperSalePackStateViewModel : ViewModelBase, ISuperSalePackStateViewModel
    {
        private readonly IPackFormsTextProvider _packFormsTextProvider;

        public SuperSalePackStateViewModel(
            IPackFormsTextProvider packFormsTextProvider)
        {
            _packFormsTextProvider = packFormsTextProvider;
        }

        public event Action OnCloseClicked;

        public string Title => _packFormsTextProvider.PurchaseHeader;

        public ISingleOfferViewModel OfferViewModel { get; set; }

        public IEnterKeyViewModel EnterKeyViewModel { get; set; }

        public ICommand CloseCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    OnCloseClicked?.Invoke();
                });
            }
        }

        private IEnumerable<IViewModelWithVisibility> GetContentViewModels()
        {
            return new IViewModelWithVisibility[]
                       {
                           OfferViewModel,
                           EnterKeyViewModel
                       };
        }

        public void SwitchTo(IViewModelWithVisibility viewModel)
        {
            var contentViewModels = GetContentViewModels().ToArray();

            // Checked first, so a pane that is not a member throws before any visibility changes.
            if (!contentViewModels.Contains(viewModel))
            {
                throw new ArgumentException("This view model does not contain view model to switch");
            }

            HideViewModels(contentViewModels);
            viewModel.IsVisible = true;
            // Because Title reads the provider on each access, this notification makes bound views
            // fetch the current header.
            OnPropertyChanged(() => Title);
        }

        private void HideViewModels(IEnumerable<IViewModelWithVisibility> viewModels)
        {
            foreach (var viewModel in viewModels)
            {
                // Unassigned panes are null and are skipped.
                if (viewModel != null) viewModel.IsVisible = false;
            }
        }
    }
}
