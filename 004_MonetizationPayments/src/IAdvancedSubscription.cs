/*
 * A subscription priced separately for its first period and each later period.
 */
namespace Monetization.Payments
{
    public interface IAdvancedSubscription
    {
        decimal FirstPeriodPrice { get; }
        decimal NextPeriodPrice { get; }
    }
}
