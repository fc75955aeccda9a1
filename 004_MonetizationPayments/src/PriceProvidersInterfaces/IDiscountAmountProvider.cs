/*
 * Supplies a discount amount as a decimal.
 */
namespace Monetization.Payments.PriceProvidersInterfaces
{
    public interface IDiscountAmountProvider
    {
        decimal GetDiscountAmount();
    }
}
