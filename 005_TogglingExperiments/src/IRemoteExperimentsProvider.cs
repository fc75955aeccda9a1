/*
 * Returns distribution data for experiments named individually or as an array, with variants data
 * typed by T.
 */
using System.Collections.Generic;

namespace Toggling.Experiments
{
    public interface IRemoteExperimentsProvider<T> where T : IExperimentVariantsData
    {
        IList<IExperimentDistributionData<T>> GetDistributions(params string[] experimentNames);
    }
}
