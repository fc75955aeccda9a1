/*
 * A feature that reports through IsApplicable whether it applies.
 */
namespace Common.Features
{
    public interface IBusinessFeature
    {
        bool IsApplicable();
    }
}
