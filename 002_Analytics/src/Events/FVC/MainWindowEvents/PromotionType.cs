/*
 * Lists the promotion kinds, numbered from zero in declaration order: packs, a sale, other tools
 * and two social pages.
 */
using Analytics.Events.FVC;

namespace Analytics.Events.FVC.MainWindowEvents {
    public enum PromotionType
    {
        MegaPack,
        GoldPack,
        SubtitlesPack,
        SuperSale,
        VideoDownloader,
        AudioConverter,
        YouTubeToMp3Boom,
        MusicBox,
        SocialFacebook,
        SocialYoutube
    }

}
