/*
 * Supplies one command that opens the support mail link through the system's registered mailto
 * handler; the command is created on first use and reused.
 */
using System.Diagnostics;
using System.Windows.Input;
using Common.Commands;

namespace Monetization.ViewModels
{
    public class PaymentSettingsViewModel : ViewModelBase
    {
        public PaymentSettingsViewModel()
        {
        }

        private ICommand _supportEmailClickCommand;

        public ICommand SupportEmailClickCommand
        {
            get
            {
                return _supportEmailClickCommand ?? (_supportEmailClickCommand = new DelegateCommand(
                    OpenSupportMailLink));
            }
        }

        private void OpenSupportMailLink()
        {
            Process.Start(@"mailto:support@vendor.example");
        }
    }
}
