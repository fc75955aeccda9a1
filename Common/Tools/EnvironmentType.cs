/*
 * The two environments IEnvironmentProvider can report; the example host reports Production.
 */
namespace Common.Tools
{
    public enum EnvironmentType
    {
        Production,
        Staging
    }
}
