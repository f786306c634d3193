/*
 * The stored card row: balance and due date, holder and number, the type and colour codes as ints,
 * the payment and reset days, its transactions and its one Settings row.
 */
using System;
using System.Collections.Generic;

namespace CreditCardManager.Database.Models
{
    public class CreditCard
    {
        public int Id { get; set; }

        public decimal CardAmount { get; set; }

        public DateTime CardDueDate { get; set; }

        public string CardHolderName { get; set; }

        public string CardNumber { get; set; }

        public int CreditCardType { get; set; }

        public string Description { get; set; }

        public string EmergencyPhoneNumber { get; set; }

        public string Memo { get; set; }

        public int PaymentExpiaryDay { get; set; }

        public int TransactionsResetDay { get; set; }

        public int CardType { get; set; }

        public int CardColorType { get; set; }

        /// <summary>
        /// Starts as an empty list, so a new card can take transactions before it is saved.
        /// </summary>
        public ICollection<Transaction> Transactions { get; set; } = new List<Transaction>();

        public Settings Settings { get; set; }
    }
}
