/*
 * Exposes a licence's key and its validity checks, which match KeyValidationResult's flags.
 */
namespace Common.Tools.License
{
    public interface ILicense
    {
        bool IsKeyValid();
        bool IsKeyExpired();
        bool IsKeyBlacklisted();
        bool IsKeyActivatedOnAnotherPC();
        string Key { get; }
        bool CanBeUsedOnThisPc { get; }
    }
}
