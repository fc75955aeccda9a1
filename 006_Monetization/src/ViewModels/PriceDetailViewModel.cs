/*
 * One row of a price breakdown; the description shows only when it is non-empty.
 */
namespace Monetization.ViewModels
{
    public class PriceDetailViewModel
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Price { get; set; }
        public bool IsDescriptionVisibility => !string.IsNullOrEmpty(Description);
    }
}
