/*
 * Host window, license and payment-parameter services that record what the library asks of them.
 * Navigator writes each request as a text line, LicenseStorage keeps one key in memory, and
 * PaymentParameters collects name-value pairs.
 */
using System;
using System.Collections.Generic;
using Common.DravotoDialogs;
using Common.Experiments.Tools;
using Common.Models;
using Common.Services;
using Common.Tools.License;

namespace Tests.Helpers
{
    /// <summary>
    /// Records what the library asks of the host's windows.
    /// </summary>
    public class Navigator : INavigator, INotifyDialogShower, IPresenter
    {
        public readonly List<string> Calls = new List<string>();
        public event EventHandler PopupShown;
        /// <summary>
        /// Only the view model's type name is kept, so two instances of one type log the same line.
        /// </summary>
        public void NavigateTo(object viewModel) => Calls.Add("navigate " + viewModel.GetType().Name);
        public void CloseByInstance(object viewModel) => Calls.Add("close " + viewModel.GetType().Name);
        public void Show() => Calls.Add("dialog");
        public void Close() => Calls.Add("close popup");
        /// <summary>
        /// Raises PopupShown instead of logging, so a test can react to the popup by subscribing.
        /// </summary>
        public void ShowPopup() => PopupShown?.Invoke(this, EventArgs.Empty);
    }

    public class LicenseStorage : ILicenseStorage
    {
        public string Key;
        public string Read() => Key;
        public void Save(string key) => Key = key;
        /// <summary>
        /// After Delete, Read returns null until the next Save.
        /// </summary>
        public void Delete() => Key = null;
    }

    public class PaymentParameters : IExtendablePaymentParametersBuilder
    {
        public readonly Dictionary<string, string> Parameters = new Dictionary<string, string>();
        /// <summary>
        /// A repeated name overwrites the earlier value, so the last one set wins.
        /// </summary>
        public void SetAdditionalParameter(string name, string value) => Parameters[name] = value;
    }
}
