namespace Toggling
{
    /// <summary>
    /// A toggle whose state is fixed when the assembly is built.
    /// </summary>
    public interface IBuildConfigToggle
    {
        bool IsEnabled { get; }
    }

    public static class Configuration
    {
        public static bool IsEnabled<T>() where T : IBuildConfigToggle, new()
        {
            return new T().IsEnabled;
        }
    }

    /// <summary>
    /// On only in the Foundling build, which defines the FOUNDLING constant; off in the default build.
    /// </summary>
    public sealed class FoundlingBuildConfigToggle : IBuildConfigToggle
    {
#if FOUNDLING
        public bool IsEnabled => true;
#else
        public bool IsEnabled => false;
#endif
    }
}
