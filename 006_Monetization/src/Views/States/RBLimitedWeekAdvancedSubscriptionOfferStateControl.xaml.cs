/*
 * Code-behind for a WPF user control that loads its markup and declares a single attached string
 * property, PriceTitle. Its values are stored per element.
 */
using System.Windows;
using System.Windows.Controls;

namespace Monetization.Views.States
{
	public partial class RBLimitedWeekAdvancedSubscriptionOfferStateControl : UserControl
	{
		/// <summary>
		/// Reading this from an element where it was never set yields an empty string rather than
		/// null.
		/// </summary>
		public static readonly DependencyProperty PriceTitleProperty =
			DependencyProperty.RegisterAttached( "PriceTitle", typeof( string ),
			typeof( RBLimitedWeekAdvancedSubscriptionOfferStateControl ), new PropertyMetadata( string.Empty ) );

		public static string GetPriceTitle( DependencyObject obj )
		{
			return (string)obj.GetValue( PriceTitleProperty );
		}
		public static void SetPriceTitle( DependencyObject obj, string value )
		{
			obj.SetValue( PriceTitleProperty, value );
		}

		public RBLimitedWeekAdvancedSubscriptionOfferStateControl()
		{
			InitializeComponent();
		}
	}
}
