/*
 * Code-behind for a WPF user control that only loads its markup.
 */
using System.Windows.Controls;

namespace Monetization.Views.States
{
	public partial class OfferStateControlNewDesignGoldPack : UserControl
	{
		public OfferStateControlNewDesignGoldPack()
		{
			InitializeComponent();
		}
	}
}
