/*
 * Spending categories numbered from 1 with Other first; default 0 matches no category.
 */
namespace CreditCardManager.Infrastructure
{
    public enum ExpenseType
    {
        Other = 1,
        Transport,
        Entertainment,
        Utilities,
        Food,
        Travel,
        Healthcare,
        Clothing,
        Education,
        Loan
    }
}
