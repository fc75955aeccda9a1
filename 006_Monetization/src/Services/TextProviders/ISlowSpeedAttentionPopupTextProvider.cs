/*
 * Texts of the slow-speed popup: a header, a subheader and the slow and fast action buttons.
 */
namespace Monetization.Services.TextProviders
{
    public interface ISlowSpeedAttentionPopupTextProvider
    {
        string Header { get; }
        string Subheader { get; }
        string ActionWithSlowSpeedButtonText { get; }
        string ActionWithFastSpeedButtonText { get; }
    }
}
