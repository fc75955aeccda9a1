using Common.Tools;

namespace Monetization.Services.ReactivateKey
{
    /// <summary>
    /// Moves a key that is activated on another PC to this one; the host provides it.
    /// </summary>
    public interface IReactivateKeyService
    {
        void HandleKeyValidationResult(KeyValidationResult keyValidationResult);
        bool TryReactivateKey(string key);
    }
}
