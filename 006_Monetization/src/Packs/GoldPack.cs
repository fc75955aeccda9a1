/*
 * Adds nothing to BasePack and passes its license storage and checker straight through.
 */
using Common.Tools;
using Common.Tools.License;
using Monetization.Payments;
using Monetization.Services;

namespace Monetization.Packs
{
	public class GoldPack : BasePack
	{
		public GoldPack(ILicenseStorage licenseStorage, ILicenseChecker licenseChecker)
			: base(licenseStorage, licenseChecker)
		{
		}
	}
}
