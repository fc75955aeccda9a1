/*
 * Code-behind for a WPF user control that loads its markup and declares four attached price
 * properties with static Get/Set pairs. Markup sets the values on elements and reads them back
 * later. The values are stored per element by the WPF property system.
 */
using System.Windows;
using System.Windows.Controls;

namespace Monetization.Views.States
{
	public partial class OfferStateControlWideMegaPackEverywhere : UserControl
	{
		/// <summary>
		/// This class is registered as the owner, so these properties are separate from the
		/// same-named ones on other state controls. A value set through one class is not seen
		/// through another.
		/// </summary>
		public static readonly DependencyProperty PriceTitleProperty =
			DependencyProperty.RegisterAttached( "PriceTitle", typeof( string ),
			typeof( OfferStateControlWideMegaPackEverywhere ), new PropertyMetadata( string.Empty ) );

		/// <summary>
		/// The default is null, so a caller reading this from an unset element gets null rather
		/// than an empty string.
		/// </summary>
		public static readonly DependencyProperty StrikeoutPriceProperty =
			DependencyProperty.RegisterAttached( "StrikeoutPrice", typeof( string ),
			typeof( OfferStateControlWideMegaPackEverywhere ), new PropertyMetadata( null ) );

		/// <summary>
		/// This is a bool that defaults to false, so the cast in GetPriceVisibility still has a
		/// value when nothing was set.
		/// </summary>
		public static readonly DependencyProperty PriceVisibilityProperty =
			DependencyProperty.RegisterAttached( "PriceVisibility", typeof( bool ),
			typeof( OfferStateControlWideMegaPackEverywhere ), new PropertyMetadata( false ) );

		public static readonly DependencyProperty PriceImageProperty =
			DependencyProperty.RegisterAttached( "PriceImage", typeof( string ),
			typeof( OfferStateControlWideMegaPackEverywhere ), new PropertyMetadata( null ) );

		public static string GetPriceTitle( DependencyObject obj )
		{
			return (string)obj.GetValue( PriceTitleProperty );
		}
		public static void SetPriceTitle( DependencyObject obj, string value )
		{
			obj.SetValue( PriceTitleProperty, value );
		}

		/// <summary>
		/// The StrikeoutPrice, PriceVisibility and PriceImage accessors accept only UIElement
		/// targets. The PriceTitle pair accepts any DependencyObject.
		/// </summary>
		public static string GetStrikeoutPrice( UIElement element )
		{
			return (string)element.GetValue( StrikeoutPriceProperty );
		}
		public static void SetStrikeoutPrice( UIElement element, string value )
		{
			element.SetValue( StrikeoutPriceProperty, value );
		}

		public static bool GetPriceVisibility( UIElement element )
		{
			return (bool)element.GetValue( PriceVisibilityProperty );
		}
		public static void SetPriceVisibility( UIElement element, bool value )
		{
			element.SetValue( PriceVisibilityProperty, value );
		}

		public static string GetPriceImage( UIElement element )
		{
			return (string)element.GetValue( PriceImageProperty );
		}
		public static void SetPriceImage( UIElement element, string value )
		{
			element.SetValue( PriceImageProperty, value );
		}

		public OfferStateControlWideMegaPackEverywhere()
		{
			InitializeComponent();
		}
	}

}
