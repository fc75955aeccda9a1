namespace Common.Tools
{
    /// <summary>
    /// Tells which of the vendor's environments the application talks to; the host provides it.
    /// </summary>
    public interface IEnvironmentProvider
    {
        EnvironmentType GetEnvironment();
    }
}
