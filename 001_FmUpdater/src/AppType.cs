namespace FmUpdater
{
    /// <summary>
    /// Dravoto apllication types.
    /// </summary>
    public enum AppType
    {
        /// <summary>
        /// Video Downloader.
        /// </summary>
        VideoDownloader,
        /// <summary>
        /// Video Converter.
        /// </summary>
        VideoConverter,
        /// <summary>
        /// Audio Converter.
        /// </summary>
        AudioConverter,
        /// <summary>
        /// Music box.
        /// </summary>
        MusicBox,
        /// <summary>
        /// Youtube-to-Mp3 Converter.
        /// </summary>
        YoutubeMp3Converter,
        /// <summary>
        /// Video Converter Business.
        /// </summary>
        VideoConverterBusiness,
        /// <summary>
        /// Youtube To MP3 Converter Boom.
        /// </summary>
        YoutubeToMp3Boom
    }
}
