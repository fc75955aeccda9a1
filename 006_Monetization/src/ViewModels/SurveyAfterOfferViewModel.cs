using System;
using System.Collections.Generic;
using System.Windows.Input;
using Analytics;
using Analytics.Events.FVC;
using Common.Commands;
using Monetization.Services.TextProviders;

namespace Monetization.ViewModels
{
    /// <summary>
    /// Asks why the buyer left the offer. OK reports the chosen answer as "Variant1" to "Variant5"
    /// ("None" when nothing is chosen) and then raises OnOkClicked.
    /// </summary>
    public class SurveyAfterOfferViewModel : ViewModelBase, IViewModelWithVisibility
    {
        private readonly IAnalytics _analytics;
        private bool _isVisible;

        public event Action OnOkClicked;
        public event Action OnCloseClicked;

        public SurveyAfterOfferViewModel(ISurveyAfterOfferTextProvider textProvider, IAnalytics analytics)
        {
            _analytics = analytics;
            Title = textProvider.Title;
            Variants = new List<string>
            {
                textProvider.Variant1, textProvider.Variant2, textProvider.Variant3, textProvider.Variant4, textProvider.Variant5
            };
        }

        public string Title { get; }
        public List<string> Variants { get; }

        /// <summary>
        /// The index of the chosen answer in Variants, -1 while none is chosen.
        /// </summary>
        public int SelectedVariantIndex { get; set; } = -1;

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnPropertyChanged(() => IsVisible);
            }
        }

        public ICommand OkCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _analytics.HandleEvent(new OkSurveyButtonClickedEvent(
                        SelectedVariantIndex < 0 ? "None" : $"Variant{SelectedVariantIndex + 1}"));
                    OnOkClicked?.Invoke();
                });
            }
        }

        public ICommand CloseCommand
        {
            get { return new DelegateCommand(() => OnCloseClicked?.Invoke()); }
        }
    }
}
