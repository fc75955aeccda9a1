/*
 * Exposes the video-duration-constraint header, three body parts and button text as getter-only
 * properties that read the resources on each access. Unlike the audio provider, nothing is copied
 * at construction and no value can be overwritten.
 */
namespace Monetization.Services.TextProviders
{
    using Monetization.Resources;

    public class VideoDurationConstraintTextProvider : IVideoDurationConstraintTextProvider
    {
        public string VideoDurationConstraintHeader => Monetization.FVDPremiumPackVideoDurationConstraintHeader;

        public string VideoDurationConstraintBodyText1 => Monetization.FVDPremiumPackVideoDurationConstraintBodyText_1;

        public string VideoDurationConstraintBodyText2Bold => Monetization.FVDPremiumPackVideoDurationConstraintBodyText_2_bold;

        public string VideoDurationConstraintBodyText3 => Monetization.FVDPremiumPackVideoDurationConstraintBodyText_3;

        public string VideoDurationConstraintBodyButton => Monetization.FVDPremiumPackVideoDurationConstraintBodyButton;
    }
}
