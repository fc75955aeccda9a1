/*
 * Code-behind for a WPF user control that loads its markup and declares one attached string
 * property, PriceTitle, which is stored per element.
 */
using System.Windows;
using System.Windows.Controls;
using Common.Attributes;

namespace Monetization.Views.States
{
	[FVC]
	public partial class NoSubscriptionsOfferStateControl : UserControl
	{
		/// <summary>
		/// An element where nothing was set reads an empty string, not null, through GetPriceTitle.
		/// </summary>
		public static readonly DependencyProperty PriceTitleProperty =
			DependencyProperty.RegisterAttached( "PriceTitle", typeof( string ),
			typeof( NoSubscriptionsOfferStateControl ), new PropertyMetadata( string.Empty ) );

		public NoSubscriptionsOfferStateControl()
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
