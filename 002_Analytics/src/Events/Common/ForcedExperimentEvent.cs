using Analytics.Events.Common.RollExperimentEvent;

namespace Analytics.Events.Common
{
    /// <summary>
    /// An experiment was set to the variant its remote distribution forces.
    /// </summary>
    public class ForcedExperimentEvent : IEvent
    {
        public ForcedExperimentEvent(string experimentName, string variantName)
        {
            Parameters = new SettedVariant(experimentName, variantName);
        }

        public object Parameters { get; }
    }
}
