/*
 * Exposes the slow speed attention popup header, subheader and both button labels. Each getter
 * reads its resource entry on every access instead of caching it.
 */
namespace Monetization.Services.TextProviders
{
    using Monetization.Resources;

    public class SlowSpeedAttentionPopupTextProvider : ISlowSpeedAttentionPopupTextProvider
    {
        public string Header => Monetization.SlowSpeedAttentionPopupHeaderText;
        public string Subheader => Monetization.SlowSpeedAttentionPopupSubheaderText;
        public string ActionWithSlowSpeedButtonText => Monetization.SlowSpeedAttentionPopupSlowSpeedButtonText;
        public string ActionWithFastSpeedButtonText => Monetization.SlowSpeedAttentionPopupFastSpeedButtonText;
    }
}
