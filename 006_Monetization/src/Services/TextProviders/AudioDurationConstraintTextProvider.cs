/*
 * Copies the five audio-duration-constraint strings from the Monetization resources into settable
 * properties once, at construction. Because the values are captured then, later culture changes do
 * not update them, and callers may overwrite any value afterward.
 */
namespace Monetization.Services.TextProviders
{
    using Monetization.Resources;

    public class AudioDurationConstraintTextProvider : IAudioDurationConstraintTextProvider
    {
        public string AudioDurationConstraintHeader { get; set; }

        public string AudioDurationConstraintBodyText_1 { get; set; }

        public string AudioDurationConstraintBodyText_2_bold { get; set; }

        public string AudioDurationConstraintBodyText_3 { get; set; }

        public string AudioDurationConstraintBodyButton { get; set; }

        /// <summary>
        /// The resources are read here, so the texts follow whatever UI culture is current when the
        /// provider is created.
        /// </summary>
        public AudioDurationConstraintTextProvider()
        {
            AudioDurationConstraintHeader = Monetization.FACInfinitePackAudioDurationConstraintHeader;
            AudioDurationConstraintBodyText_1 = Monetization.FACInfinitePackAudioDurationConstraintBodyText_1;
            AudioDurationConstraintBodyText_2_bold = Monetization.FACInfinitePackAudioDurationConstraintBodyText_2_bold;
            AudioDurationConstraintBodyText_3 = Monetization.FACInfinitePackAudioDurationConstraintBodyText_3;
            AudioDurationConstraintBodyButton = Monetization.FACInfinitePackAudioDurationConstraintBodyButton;
        }
    }
}
