namespace Analytics.Events.Common.RollExperimentEvent
{
    /// <summary>
    /// An experiment's variant was rolled for the user for the first time.
    /// </summary>
    public class RollExperimentEvent : IEvent
    {
        public RollExperimentEvent(string experimentName, string variantName)
        {
            Parameters = new SettedVariant(experimentName, variantName);
        }

        public object Parameters { get; }
    }
}
