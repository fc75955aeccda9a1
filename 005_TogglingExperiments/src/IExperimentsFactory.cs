/*
 * Supplies a sequence of experiment infos; covariance lets derived-type factories stand in for
 * base-type ones.
 */
using System.Collections.Generic;

namespace Toggling.Experiments
{
    public interface IExperimentsFactory<out TExperimentInfo>
    {
        IEnumerable<TExperimentInfo> GetExperiments();
    }
}
