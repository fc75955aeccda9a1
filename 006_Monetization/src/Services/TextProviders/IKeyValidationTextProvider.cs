namespace Monetization.Services.TextProviders
{
    /// <summary>
    /// The messages key entry shows for each validation result.
    /// </summary>
    public interface IKeyValidationTextProvider
    {
        string KeyInstructionsText { get; }
        string ThankYouText { get; }
        string IllegalKeyText { get; }
        string HasAlreadyBeenActivatedText { get; }
        string HasAlreadyInstalledOnCurrentPcText { get; }
        string UnsuccessfulCaseHandlingInstructionsText { get; }
        string EnterKeyOrEmailText { get; }
        string KeyHasExpiredText { get; }
    }
}
