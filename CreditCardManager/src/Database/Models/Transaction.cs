/*
 * One transaction of a card: its amount, date and description, with the type and expense codes
 * kept as ints, linked to its card by CreditCardId.
 */
using System;

namespace CreditCardManager.Database.Models
{
    public class Transaction
    {
        public int Id { get; set; }

        public decimal Amount { get; set; }

        public DateTime Date { get; set; }

        public string Description { get; set; }

        public int TransactionType { get; set; }

        public int ExpenseType { get; set; }

        public int CreditCardId { get; set; }

        public CreditCard CreditCard { get; set; }

        /// <summary>
        /// Income adds to the balance and everything else takes from it.
        /// </summary>
        public int TransactionSign()
        {
            // Only the int value of TransactionType.Income gives +1, so every other stored code,
            // unknown ones included, counts as spending.
            return TransactionType == (int)Infrastructure.TransactionType.Income ? 1 : -1;
        }
    }
}
