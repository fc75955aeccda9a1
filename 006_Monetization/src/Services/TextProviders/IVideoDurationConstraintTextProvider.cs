/*
 * Texts of the video duration limit notice: a header, a three-part body with a bold middle part,
 * and a button caption.
 */
namespace Monetization.Services.TextProviders
{
    public interface IVideoDurationConstraintTextProvider
    {
        string VideoDurationConstraintHeader { get; }
        string VideoDurationConstraintBodyText1 { get; }
        string VideoDurationConstraintBodyText2Bold { get; }
        string VideoDurationConstraintBodyText3 { get; }
        string VideoDurationConstraintBodyButton { get; }
    }
}
