/*
 * Abstracts drawing a random integer between min and max, so the source can be swapped.
 */
namespace Toggling.Experiments
{
    public interface IRandom
    {
        int Next(int min, int max);
    }
}
