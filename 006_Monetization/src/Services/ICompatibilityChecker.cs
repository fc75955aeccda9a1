namespace Monetization.Services
{
    /// <summary>
    /// Tells whether this computer can show the in-app checkout; the host provides it.
    /// </summary>
    public interface ICompatibilityChecker
    {
        bool IsCompatible();
    }
}
