/*
 * Pairs a header with a sub-header for one premium-support checkout feature; both stay settable
 * after construction.
 */
namespace Monetization.Services.TextProviders.Checkout
{
    public class PremiumSupportFeature
    {
        public PremiumSupportFeature(string header, string subHeader)
        {
            Header = header;
            SubHeader = subHeader;
        }

        public string Header { get; set; }    
        public string SubHeader { get; set; }
    }
}
