/*
 * A pack that reports its installation and license and is activated with a key.
 */
using System;
using Common.Tools.License;

namespace Monetization.Packs
{
	public interface IPack
	{
		event Action<IPack> Activated;
		bool IsInstalled { get; }
		void Activate(string key);
		ILicense GetLicense();
	}
}
