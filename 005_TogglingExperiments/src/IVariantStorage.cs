/*
 * String key-value store; ValueExists checks whether a key has a value, separately from Load.
 */
namespace Toggling.Experiments
{
    public interface IVariantStorage
    {
        void Save(string key, string value);
        string Load(string key);
        bool ValueExists(string key);
    }
}
