/*
 * Has no behaviour of its own; the base class handles loading, checking and activating the
 * license.
 */
using Common.Tools;
using Common.Tools.License;
using Monetization.Payments;
using Monetization.Services;

namespace Monetization.Packs
{
	public class SuperSalePack : BasePack
	{
		public SuperSalePack(ILicenseStorage licenseStorage, ILicenseChecker licenseChecker)
			: base(licenseStorage, licenseChecker)
		{
		}
	}
}
