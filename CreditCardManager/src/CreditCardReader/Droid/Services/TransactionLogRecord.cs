using System;

namespace CreditCardReader.Droid.Services
{
    /// <summary>
    /// One record of a card's transaction log: the amount in money (not minor units) and its date.
    /// </summary>
    public class TransactionLogRecord
    {
        public double Amount { get; set; }

        public DateTime Date { get; set; }
    }
}
