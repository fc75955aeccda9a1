/*
 * Holds the license of one pack. The key in storage is checked at construction, Activate checks a
 * new key and stores it, and the checker's invalid-license event deletes the stored key.
 * IsInstalled combines all three pieces of state.
 */
using Common.Tools;
using Common.Tools.License;
using Monetization.Payments;
using Monetization.Services;
using System;
using System.Security.Principal;

namespace Monetization.Packs
{
	public class BasePack : IPack
	{
		private readonly ILicenseStorage _licenseStorage;
		private readonly ILicenseChecker _licenseChecker;
		private bool _licenseSaved;
		private ILicense _license;

		public BasePack(ILicenseStorage licenseStorage,
			ILicenseChecker licenseChecker)
		{
			_licenseStorage = licenseStorage;
			_licenseChecker = licenseChecker;
			var key = _licenseStorage.Read();
			// The key read from storage counts as saved, so right after construction IsInstalled
			// rests only on the checker's verdict for that key.
			_licenseSaved = true;
			// When the checker reports the license invalid, the stored key is deleted and the pack is
			// no longer installed; _license is left as it is.
			licenseChecker.LicenseInvalid += OnLicenseInvalid;

			// _license is non-null after construction whatever key storage returned.
			_license = new License(licenseChecker, key);
		}

		private void OnLicenseInvalid(object sender, EventArgs e)
		{
			_licenseStorage.Delete();
			_licenseSaved = false;
		}

		public void Activate(string key)
		{
			// A second activation of an installed pack throws. A key that cannot be used on this
			// PC is dropped without a save or an Activated event.
			if (IsInstalled)
			{
				throw new InvalidOperationException("Pack already installed");
			}

			var license = new License(_licenseChecker, key);
			if (license.CanBeUsedOnThisPc)
			{
				// Storage is written before the in-memory state changes and listeners run last, so
				// handlers already see IsInstalled as true.
				_licenseStorage.Save(license.Key);
				_license = license;
				_licenseSaved = true;
				Activated?.Invoke(this);
			}
		}

		public event Action<IPack> Activated;

		public bool IsInstalled
		{
			get { return _license != null && _licenseSaved && _license.CanBeUsedOnThisPc; }
		}

		public ILicense GetLicense()
		{
			return _license;
		}
	}
}
