using Monetization.ViewModels;

namespace Monetization.Wizards.Mega
{
	/// <summary>
	/// Shows tests the view models the pack sale's UI service holds.
	/// </summary>
	public interface IPackSaleUiServiceSpy
	{
		PackStateViewModel ContainerViewModel { get; }
	}
}
