/*
 * Currency of a price; Exchange converts EUR and USD amounts to CZK.
 */
namespace PersonalFinance.Entity
{
    public enum PaymentCurrency
    {
        CZK,
        EUR,
        USD
    }
}
