/*
 * Contract for contactless card reading. BeginScan takes the callback through a weak reference, so
 * the reader does not keep it alive; each discovered tag goes to OnTagDiscovered until EndScan.
 * Card number, name, expiry, IBAN, description and transaction log records come back through
 * OnAccountRecieved.
 */
using System;
using System.Collections.Generic;
using CreditCardReader.Droid.Services;

namespace CreditCardReader.Interfaces
{
    public interface ICardReader
    {
        void BeginScan(WeakReference<ICreditCardCallback> accountCallback);
        void OnTagDiscovered(object tag);
        void EndScan();
        void DisplayExpAlert(string text);
        void Copy(string content);
        void Vibrate();
    }

    public interface ICreditCardCallback
    {
        bool IsActive { get; set; }
        void OnAccountRecieved(string ccNumber, string name, string expDate, string iban,
            string desc, List<TransactionLogRecord> records);
    }
}
