// Stand-in for the vendor's licence server: it refuses every key.
using System;
using Common.Tools;
using Common.Tools.License;

namespace Stubs
{
    /// <summary>
    /// Stand-in for the vendor's licence server, for the example and the tests. Not the real server: it
    /// refuses every key, so no pack installs through it, and every check made on the server reports
    /// the licence in use invalid.
    /// </summary>
    public class RefusingLicenseChecker : ILicenseChecker
    {
        public event EventHandler LicenseInvalid;

        public KeyValidationResult CheckKey(string key, bool checkOnServer)
        {
            if (checkOnServer)
            {
                LicenseInvalid?.Invoke(this, EventArgs.Empty);
            }

            return new KeyValidationResult(false, false, key, false, false, false);
        }
    }
}
