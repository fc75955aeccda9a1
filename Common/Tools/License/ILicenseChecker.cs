using System;

namespace Common.Tools.License
{
    /// <summary>
    /// Checks keys with the licence server; the host provides it.
    /// </summary>
    public interface ILicenseChecker
    {
        /// <summary>
        /// Raised when the checker finds that the licence in use is no longer valid.
        /// </summary>
        event EventHandler LicenseInvalid;

        KeyValidationResult CheckKey(string key, bool checkOnServer);
    }
}
