/*
 * Marks a transaction as income or expense, numbered from 1.
 */
namespace CreditCardManager.Infrastructure
{
    public enum TransactionType
    {
        Income = 1,
        Expense
    }
}
