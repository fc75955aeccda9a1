/*
 * Converts a variant to a string and back; parsing reports success through its bool result.
 */
namespace Toggling.Experiments
{
    public interface IVariantsStringConverter<TVariant>
    {
        string ToString(TVariant value);
        bool TryParseString(string value, out TVariant result);
    }
}
