using Monetization.Packs.Mega;

namespace Monetization.Wizards.Mega
{
	/// <summary>
	/// Shows tests the wizard's state and the view models its UI service holds.
	/// </summary>
	public interface IPackSellingWizardSpy
	{
		IPackSaleUiServiceSpy PackSaleUiService { get; }
		MegaPackEverywhereSellingState State { get; }
	}
}
