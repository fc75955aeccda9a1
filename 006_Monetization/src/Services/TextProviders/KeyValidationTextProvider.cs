/*
 * Supplies the messages shown while validating a key. The full constructor takes every text
 * explicitly. The single-argument constructor fills every text except the thank-you text from
 * Monetization resources and uses the caller's message as ThankYouText.
 */
namespace Monetization.Services.TextProviders
{
    using Monetization.Resources;

    public class KeyValidationTextProvider : IKeyValidationTextProvider
    {
        public string KeyInstructionsText { get; }
        public string ThankYouText { get; }
        public string IllegalKeyText { get; }

        public string HasAlreadyBeenActivatedText { get; }
        public string HasAlreadyInstalledOnCurrentPcText { get; }

        public string UnsuccessfulCaseHandlingInstructionsText { get; }

        public string EnterKeyOrEmailText { get; }

        public string KeyHasExpiredText { get; }

        /// <summary>
        /// Stores each argument unchanged with no null checks, so a null argument surfaces as a
        /// null property.
        /// </summary>
        public KeyValidationTextProvider
        (
            string keyInstructionsText, 
            string thankYouText, 
            string illegalKeyText,
            string hasAlreadyBeenActivatedText,
            string hasAlreadyInstalledOnCurrentPcText,
            string unsuccessfulCaseHandlingInstructionsText,
            string enterKeyOrEmailText,
            string keyHasExpiredText
        )
        {
            KeyInstructionsText = keyInstructionsText;
            ThankYouText = thankYouText;
            IllegalKeyText = illegalKeyText;
            HasAlreadyBeenActivatedText = hasAlreadyBeenActivatedText;
            HasAlreadyInstalledOnCurrentPcText = hasAlreadyInstalledOnCurrentPcText;
            UnsuccessfulCaseHandlingInstructionsText = unsuccessfulCaseHandlingInstructionsText;
            EnterKeyOrEmailText = enterKeyOrEmailText;
            KeyHasExpiredText = keyHasExpiredText;
        }

        /// <summary>
        /// Chains to the full constructor. validKeyMessage becomes ThankYouText, the empty-key
        /// resource becomes KeyInstructionsText, and HasAlreadyInstalledOnCurrentPcText is set to
        /// an empty string, so that message is blank with this constructor.
        /// </summary>
        public KeyValidationTextProvider(string validKeyMessage) : this
        (
            Monetization.EmptyKeyMessage, 
            validKeyMessage, 
            Monetization.IllegalKeyMessage, 
            Monetization.AlreadyActivatedKeyMessage,
            string.Empty,
            Monetization.UnsuccessfulCaseHandlingInstructionsMessage,
            Monetization.EnterKeyOrEmailMessage,
            Monetization.KeyHasExpiredText
        )
        {
        }
    }
}
