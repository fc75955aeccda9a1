namespace FmUpdater
{
    /// <summary>
    /// Represents the result of the update check.
    /// </summary>
    public enum UpdateStatus
    {
        /// <summary>
        /// Update check was failed
        /// </summary>
        Failed,
        /// <summary>
        /// Application is up to date
        /// </summary>
        UpToDate,
        /// <summary>
        /// New version of the application is available
        /// </summary>
        NewVersion
    }
}
