/*
 * Tells debit, credit and regular cards apart; numbering from 1 leaves default 0 unnamed.
 */
namespace CreditCardManager.Infrastructure
{
    public enum CreditCardType
    {
        Debit = 1,
        Credit,
        Regular,
    }
}
