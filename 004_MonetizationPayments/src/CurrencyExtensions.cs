namespace Monetization.Payments
{
    public static class CurrencyExtensions
    {
        /// <summary>
        /// The ISO 4217 code, as payment links and price labels carry it.
        /// </summary>
        public static string ToCurrencyCode(this Currency currency)
        {
            return currency == Currency.Euro ? "EUR" : "USD";
        }

        public static string ToCurrencySign(this Currency currency)
        {
            return currency == Currency.Euro ? "€" : "$";
        }
    }
}
