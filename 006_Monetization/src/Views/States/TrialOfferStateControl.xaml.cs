/*
 * Code-behind for a WPF user control that loads its markup and declares one attached string
 * property, PriceTitle, which is kept per element.
 */
using System.Windows;
using System.Windows.Controls;
using Common.Attributes;

namespace Monetization.Views.States
{
	[FVC]
	public partial class TrialOfferStateControl : UserControl
	{
		/// <summary>
		/// This class is the registered owner, and unset elements read an empty string.
		/// </summary>
		public static readonly DependencyProperty PriceTitleProperty =
			DependencyProperty.RegisterAttached( "PriceTitle", typeof( string ),
			typeof( TrialOfferStateControl ), new PropertyMetadata( string.Empty ) );

		public TrialOfferStateControl()
		{
			InitializeComponent();
		}

		public static string GetPriceTitle( DependencyObject obj )
		{
			return (string)obj.GetValue( PriceTitleProperty );
		}
		public static void SetPriceTitle( DependencyObject obj, string value )
		{
			obj.SetValue( PriceTitleProperty, value );
		}
	}

}
