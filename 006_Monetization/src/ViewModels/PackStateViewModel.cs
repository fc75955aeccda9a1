using System.Collections.Generic;
using System.Linq;

namespace Monetization.ViewModels
{
    /// <summary>
    /// Hosts a pack sale's states: the offers, the discount offer, key entry, waiting for a key and the
    /// survey. SwitchTo leaves exactly one of them visible.
    /// </summary>
    public class PackStateViewModel : ExitOfferStateViewModel
    {
        public PackStateViewModel(string title) : base(title)
        {
        }

        public ISingleOfferViewModel DiscountOfferViewModel { get; set; }
        public SurveyAfterOfferViewModel SurveyViewModel { get; set; }

        protected override IEnumerable<IViewModelWithVisibility> GetContentViewModels()
        {
            return base.GetContentViewModels().Concat(new IViewModelWithVisibility[] { DiscountOfferViewModel, SurveyViewModel });
        }
    }
}
