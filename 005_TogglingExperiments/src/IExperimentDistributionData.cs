using System.Collections.Generic;

namespace Toggling.Experiments
{
    /// <summary>
    /// How an experiment is distributed: the weighted variants, or one forced variant for everybody.
    /// </summary>
    public interface IExperimentDistributionData<T> where T : IExperimentVariantsData
    {
        string Name { get; }
        string ForcedVariantName { get; }
        IEnumerable<T> VariantModels { get; }
    }
}
