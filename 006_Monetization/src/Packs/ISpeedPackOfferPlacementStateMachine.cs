/*
 * Records which button opened the speed pack offer; each handler sets CurrentPlacement to its own
 * placement.
 */
namespace Monetization.Packs
{
	public interface ISpeedPackOfferPlacementStateMachine
	{
		SpeedPackOfferPlacementStateMachine.Placement CurrentPlacement { get; }
		void HandleHelpMenuButtonClicked();
		void HandleButtonOnConversionWindowClicked();
		void HandleButtonOnTrayOfferClicked();
	}
}
