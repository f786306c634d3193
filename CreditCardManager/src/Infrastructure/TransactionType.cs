/*
 * Marks a transaction as income, expense or regular, numbered from 1.
 */
namespace CreditCardManager.Infrastructure
{
    public enum TransactionType
    {
        Income = 1,
        Expense,
        Regular
    }
}
