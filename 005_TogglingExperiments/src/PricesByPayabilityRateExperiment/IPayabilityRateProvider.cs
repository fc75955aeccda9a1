/*
 * Determines a rate group in the background and reports the outcome by event: RateDetermined with
 * the group string, or RateDeterminationFailed.
 */
namespace Toggling.Experiments.PricesByPayabilityRateExperiment
{
    public interface IPayabilityRateProvider
    {
        event PayabilityRateEventHandler RateDetermined;
        event PayabilityRateFailEventHandler RateDeterminationFailed;

        /// <summary>
        /// Returns void, so subscribe to both events first to receive the outcome.
        /// </summary>
        void DetermineRateAsync();
    }
    
    public delegate void PayabilityRateEventHandler(string rateGroup);
    public delegate void PayabilityRateFailEventHandler();
}
