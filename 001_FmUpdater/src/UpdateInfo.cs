using System;
using System.Globalization;

namespace FmUpdater
{
    /// <summary>
    /// Exception which may be thrown in case when there was a problem in <see cref="UpdateInfo"/> initialization. 
    /// The main reason of this exception is bug in MS about <see cref="TypeInitializationException"/> on Windows XP and solution of this problem which occur on Vista and highter. 
    /// </summary>
    public class UpdateInfoInitializationException : Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UpdateInfoInitializationException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Represent an information about an update.
    /// </summary>
    public class UpdateInfo
    {
        #region Fields

        private static readonly UpdateInfo empty = new UpdateInfo();
        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Constructs <see cref="UpdateInfo"/>
        /// </summary>
        public UpdateInfo(Version version, string url, string historyURL, DateTime releaseDate)
        {
            AppVersion = version.ToString();
            ChangelogURL = historyURL;
            ReleaseDate = releaseDate.ToShortDateString();
            DownloadURL = url;
        }

        /// <summary>
        /// Constructs <see cref="UpdateInfo"/>
        /// </summary>
        public UpdateInfo()
        {
            AppVersion = "0.0.0";
            DownloadURL = string.Empty;
            ChangelogURL = string.Empty;
            try
            {
                ReleaseDate = DateTime.MinValue.ToShortDateString();
            }
            catch (TypeInitializationException ex)
            {
                throw new UpdateInfoInitializationException(string.Format("{0} Current calendar: {1}.", ex.Message, CultureInfo.CurrentCulture.Calendar));
            }
        }
        #endregion //Constructors

        #region Properties

        /// <summary>
        /// Gets the value that represents an empty update info.
        /// </summary>
        public static UpdateInfo Empty
        {
            get { return empty; }
        }

        /// <summary>
        /// Gets or sets an application version.
        /// </summary>
        public string AppVersion { get; set; }

        /// <summary>
        /// Gets or sets download url.
        /// </summary>
        public string DownloadURL { get; set; }

        /// <summary>
        /// Gets or sets release date.
        /// </summary>
        public string ReleaseDate { get; set; }

        public string ChangelogURL { get; set; }

        #endregion //Properties
    }
}
