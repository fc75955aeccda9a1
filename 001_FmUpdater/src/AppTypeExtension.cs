/*
 * Maps each AppType value to the identifier string that AppUpdater sends as the id parameter of
 * its update request, so a new enum member needs a case here or its id comes out empty.
 */
namespace FmUpdater
{
    /// <summary>
    /// Extesnion for AppType
    /// </summary>
    public static class AppTypeExtension
    {
        /// <summary>
        /// Returns <see cref="AppType"/> value as string.
        /// </summary>
        public static string GetString(this AppType appType)
        {
            switch (appType)
            {
                case AppType.VideoDownloader:
                    return "DravotoVideoDownloader";
                case AppType.VideoConverter:
                    return "DravotoVideoConverter";
                case AppType.AudioConverter:
                    return "DravotoAudioConverter";
                case AppType.MusicBox:
                    return "DravotoMusicBox";
                case AppType.YoutubeMp3Converter:
                    return "DravotoYoutubeMp3Converter";
                case AppType.VideoConverterBusiness:
                    return "DravotoVideoConverterBusiness";
                case AppType.YoutubeToMp3Boom:
                    return "DravotoYouTubeToMP3Boom";
                // Only an integer cast to AppType outside the seven named members lands here, and
                // MakeUpdateInfoUrl sends the resulting empty id unchanged.
                default:
                    return string.Empty;
            }
        }
    }
}
