namespace Analytics.Events.Common.RollExperimentEvent
{
    /// <summary>
    /// The variant an experiment was set to.
    /// </summary>
    public class SettedVariant
    {
        public SettedVariant(string experimentName, string variantName)
        {
            ExperimentName = experimentName;
            VariantName = variantName;
        }

        public string ExperimentName { get; }
        public string VariantName { get; }
    }
}
