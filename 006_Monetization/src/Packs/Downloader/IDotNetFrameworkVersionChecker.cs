namespace Monetization.Packs.Downloader
{
	/// <summary>
	/// Checks the installed .NET Framework for the downloader's in-app checkout; the host provides it.
	/// </summary>
	public interface IDotNetFrameworkVersionChecker
	{
	}
}
