/*
 * Checks the key once, in the constructor. Every query reads that cached result, so a change on
 * the checker's side shows only in a newly built License.
 */
using Common.Tools;
using Common.Tools.License;

namespace Monetization.Packs
{
	public class License : ILicense
	{
		private readonly KeyValidationResult _keyValidationResult;

		public License(ILicenseChecker licenseChecker, string key)
		{
			_keyValidationResult = licenseChecker.CheckKey(key, true);
			Key = key;
		}

		public bool IsKeyValid()
		{
			return _keyValidationResult.IsKeyValid;
		}

		public bool IsKeyExpired()
		{
			return _keyValidationResult.IsKeyExpired;
		}

		public bool IsKeyBlacklisted()
		{
			return _keyValidationResult.IsKeyBlackListed;
		}

		public bool IsKeyActivatedOnAnotherPC()
		{
			return _keyValidationResult.IsKeyActivatedOnOtherPc;
		}

		public string Key { get; }

		public bool CanBeUsedOnThisPc
		{
			// True only when the key is valid and is neither blacklisted, activated on another PC
			// nor expired. Any one of these blocks Activate and makes IsInstalled false.
			get { return IsKeyValid() && !IsKeyBlacklisted() && !IsKeyActivatedOnAnotherPC() && !IsKeyExpired(); }
		}
	}
}
