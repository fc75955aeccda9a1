/*
 * Holds the strings for the already-have-a-key dialog and serves both IAlreadyHaveKeyTextProvider
 * and IKeyValidationTextProvider. Each string comes from the constructor and is read-only.
 * ThankYouText is the exception: it is built on each read from the stored template and the
 * settable PackName, so a PackName assigned after construction still appears in it.
 */
namespace Monetization.Services.TextProviders
{
    public class AlreadyHaveKeyTextProvider : IAlreadyHaveKeyTextProvider, IKeyValidationTextProvider
    {
        /// <summary>
        /// Kept as the raw template; readers get the substituted form through ThankYouText.
        /// </summary>
        private readonly string _thankYouText;

        public AlreadyHaveKeyTextProvider(
            string title,
            string keyInstructionsText,
            string thankYouText,
            string illegalKeyText,
            string hasAlreadyBeenActivatedText,
            string hasAlreadInstalledOnCurrentPcText,
            string unsuccessfulCaseHandlingInstructionsText,
            string enterKeyOrEmailText,
            string keyHasExpiredText)
        {
            Title = title;
            KeyInstructionsText = keyInstructionsText;
            _thankYouText = thankYouText;
            IllegalKeyText = illegalKeyText;
            HasAlreadyBeenActivatedText = hasAlreadyBeenActivatedText;
            HasAlreadyInstalledOnCurrentPcText = hasAlreadInstalledOnCurrentPcText;
            UnsuccessfulCaseHandlingInstructionsText = unsuccessfulCaseHandlingInstructionsText;
            EnterKeyOrEmailText = enterKeyOrEmailText;
            KeyHasExpiredText = keyHasExpiredText;
        }

        public string PackName { get; set; }

        public string Title { get; }

        public string KeyInstructionsText { get; }

        /// <summary>
        /// Replaces every %PackName% token on each read, e.g. "Thanks for %PackName%" with PackName
        /// "Pro" gives "Thanks for Pro"; a null PackName makes Replace drop the token entirely.
        /// </summary>
        public string ThankYouText => _thankYouText.Replace("%PackName%", PackName);

        public string IllegalKeyText { get; }
        public string HasAlreadyBeenActivatedText { get; }
        public string HasAlreadyInstalledOnCurrentPcText { get; }

        public string UnsuccessfulCaseHandlingInstructionsText { get; }

        public string EnterKeyOrEmailText { get; }

        public string KeyHasExpiredText { get; }
    }
}
