namespace Toggling.Experiments
{
    /// <summary>
    /// One variant of an experiment with its share of the users.
    /// </summary>
    public interface IExperimentVariantsData
    {
        string Name { get; }
        int Weight { get; }
    }
}
