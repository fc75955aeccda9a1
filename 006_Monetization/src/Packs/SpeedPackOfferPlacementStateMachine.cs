/*
 * Records where a one-click speed pack purchase was started and passes that source on to the
 * payment parameters. Each Handle method sets the current placement and then writes the matching
 * analytics string under one fixed key, so each click sends the newest placement to the builder.
 * The extension method turns a placement into that string.
 */
using Common.Experiments.Tools;

namespace Monetization.Packs
{
	public static class StateExtensions
	{
		public static string ToAnalyticsString(this SpeedPackOfferPlacementStateMachine.Placement placement)
		{
			switch (placement)
			{
				case SpeedPackOfferPlacementStateMachine.Placement.MenuButtonClicked:
					return "menu";
				case SpeedPackOfferPlacementStateMachine.Placement.ButtonOnConversionWindowClicked:
					return "conversion_window";
				case SpeedPackOfferPlacementStateMachine.Placement.ButtonOnTrayOfferClicked:
					return "tray_offer";
				default:
					// Initial, and any value not listed, becomes an empty string, and that string
					// is still sent if SetAdditionalPaymentParameter runs with it.
					return string.Empty;
			}
		}
	}

	public class SpeedPackOfferPlacementStateMachine: ISpeedPackOfferPlacementStateMachine
	{
		/// <summary>
		/// Parameter key under which every placement string is sent to the builder.
		/// </summary>
		private const string OneClickPurchaseSourceKey = @"fvc_speedpack_oneclick_from";
		private readonly IExtendablePaymentParametersBuilder _parametersBuilder;

		public enum Placement
		{
			Initial = 0,
			MenuButtonClicked = 1,
			ButtonOnConversionWindowClicked = 2,
			ButtonOnTrayOfferClicked = 3,
		}

		/// <summary>
		/// Starts as Initial, the enum's zero value, until a Handle method runs. Nothing in this
		/// class sets it back.
		/// </summary>
		public Placement CurrentPlacement { get; private set; }

		public SpeedPackOfferPlacementStateMachine(IExtendablePaymentParametersBuilder parametersBuilder)
		{
			_parametersBuilder = parametersBuilder;
		}

		public void HandleHelpMenuButtonClicked()
		{
			CurrentPlacement = Placement.MenuButtonClicked;
			SetAdditionalPaymentParameter();
		}

		public void HandleButtonOnConversionWindowClicked()
		{
			CurrentPlacement = Placement.ButtonOnConversionWindowClicked;
			SetAdditionalPaymentParameter();
		}

		public void HandleButtonOnTrayOfferClicked()
		{
			CurrentPlacement = Placement.ButtonOnTrayOfferClicked;
			SetAdditionalPaymentParameter();
		}

		private void SetAdditionalPaymentParameter()
		{
			// Reads CurrentPlacement, so it must run after the property is set, as every Handle
			// method does. For example, the tray offer click sends "tray_offer".
			_parametersBuilder.SetAdditionalParameter(OneClickPurchaseSourceKey, CurrentPlacement.ToAnalyticsString());
		}
	}
}
