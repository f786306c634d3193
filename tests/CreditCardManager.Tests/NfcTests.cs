/*
 * NFC card reading (issue 11): a card held to the phone reaches MainActivity.OnNewIntent as Android
 * delivers it and CardReader reads it the EMV way.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Nfc;
using CreditCardReader.Droid.Services;
using CreditCardReader.Interfaces;
using Xunit;

namespace CreditCardManager.Tests
{
    public class NfcTests
    {
        /// <summary>
        /// Wraps the card's Tag in a TECH_DISCOVERED intent and hands it to the system delivery
        /// path, so MainActivity receives it the way Android would deliver it.
        /// </summary>
        static void Hold(AppHost app, EmvCard card) =>
            app.System.DeliverIntent(new Intent("android.nfc.action.TECH_DISCOVERED").PutExtra("android.nfc.extra.TAG", card.Tag));

        [Fact]
        public void TheCardFormIsFilledFromAHeldCard()
        {
            using var app = new AppHost();
            app.Screen.Tap("Add");
            app.Screen.Tap("fa-mobile");
            // The default card's expiry is 271231 (YYMMDD), so the form expects month 12 and year
            // 2027 in the due-date pickers.
            Hold(app, new EmvCard());

            var text = app.Text;
            Assert.Contains("[entry] Last 4 Digits Card Number*: \"1111\"", text);
            Assert.Contains("[entry] Holder Name: \"JOHN SMITH\"", text);
            Assert.Contains("[entry] Card Description*: \"VISA CREDIT\"", text);
            Assert.Contains("[picker] Card Type*: VISA", text);
            Assert.Contains("[picker] Due Date*: 12", text);
            Assert.Contains("[picker] Due Date* (2): 2027", text);

            // Holding a second card without tapping fa-mobile again must leave the form as it was,
            // even though this card carries a different name.
            Hold(app, new EmvCard { Name = "JANE ROE" });
            Assert.Equal(text, app.Text);
        }

        [Fact]
        public void TheTransactionsPageImportsTheLogRecordsNotYetStored()
        {
            using var app = new AppHost();
            app.AddCard("Visa Gold", last4: "1111");
            var day = DateTime.Today.AddDays(-3);
            app.Menu("Transactions");
            app.Screen.Tap("Add");
            app.Screen.Pick("Card*", "Visa Gold");
            app.Screen.Type("Description", "Groceries");
            // The stored 12.5 transaction on `day` matches the card's second log record, so only
            // two of the three records are offered.
            app.Screen.SetDate("Date*", day);
            app.Screen.Type("Amount*", "12.5");
            app.Screen.Tap("Save");
            var card = new EmvCard { Log = new List<(decimal, DateTime)> { (20.99m, day.AddDays(1)), (12.5m, day), (7m, day.AddDays(-1)) } };

            app.Screen.Tap("fa-mobile");
            Hold(app, card);
            Assert.Contains("== EditTransactionView: Adding 1 of 2 ==", app.Text);
            Assert.Contains("[picker] Card*: Visa Gold", app.Text);
            Assert.Contains("[entry] Amount*: \"20.99\"", app.Text);
            app.Screen.Tap("Save");
            Assert.Contains("== EditTransactionView: Adding 2 of 2 ==", app.Text);
            // Skipping the second offered record (the 7.00 one) leaves it unstored, so the next
            // scan offers it again as 1 of 1.
            app.Screen.Tap("Skip");
            Assert.Contains("| Other | Expense | / | " + day.AddDays(1).ToString("dd.MM.yyyy") + " | 20.99", app.Text);
            Assert.Contains("| Groceries | Expense | / | " + day.ToString("dd.MM.yyyy") + " | 12.50", app.Text);
            Assert.DoesNotContain("7.00", app.Text);

            app.Screen.Tap("fa-mobile");
            Hold(app, card);
            Assert.Contains("== EditTransactionView: Adding 1 of 1 ==", app.Text);
            // The entry shows the log amount as read ("7"), not formatted to two decimals as in
            // the list.
            Assert.Contains("[entry] Amount*: \"7\"", app.Text);
            // Going back from the single offer must store nothing, so 7.00 still does not appear
            // in the list.
            app.Screen.Back();
            Assert.Contains("== TransactionsView ==", app.Text);
            Assert.DoesNotContain("7.00", app.Text);
        }

        /// <summary>
        /// A test callback that records each read's values in the order the reader reports them.
        /// </summary>
        sealed class Callback : ICreditCardCallback
        {
            public bool IsActive { get; set; } = true;
            public List<(string Number, string Name, string Expiry, string Iban, string Description, List<TransactionLogRecord> Records)> Reads { get; } = new();

            public void OnAccountRecieved(string ccNumber, string name, string expDate, string iban, string desc, List<TransactionLogRecord> records) =>
                Reads.Add((ccNumber, name, expDate, iban, desc, records));
        }

        /// <summary>
        /// Calls the reader directly, without an intent. The callback goes in as a weak reference
        /// but is returned, so it stays alive for the whole read.
        /// </summary>
        static Callback Read(EmvCard card)
        {
            var callback = new Callback();
            var reader = new CardReader();
            reader.BeginScan(new WeakReference<ICreditCardCallback>(callback));
            reader.OnTagDiscovered(card.Tag);
            return callback;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DataSpreadOverSeveralRecordsIsGatheredAndTheLogEndsAtItsFirstEmptySlot(bool track2Only)
        {
            // The log has two entries, so reading file 11 gives records 1 and 2 and then 6A83 for
            // record 3, the first empty slot.
            var card = new EmvCard { Track2Only = track2Only, Iban = "DE89370400440532013000", Log = new List<(decimal, DateTime)> { (1234.56m, new DateTime(2026, 1, 31)), (0.5m, new DateTime(2025, 12, 1)) } };

            var read = Assert.Single(Read(card).Reads);

            // With Track2Only the number and expiry come only from track 2, whose "2712" part must
            // still yield "12/27".
            Assert.Equal(("4111111111111111", "JOHN SMITH", "12/27", "DE89370400440532013000", "VISA CREDIT"), (read.Number, read.Name, read.Expiry, read.Iban, read.Description));
            Assert.Equal(new[] { (1234.56, new DateTime(2026, 1, 31)), (0.5, new DateTime(2025, 12, 1)) }, read.Records.ConvertAll(r => (r.Amount, r.Date)));
            // P2 5C selects file 11 (0x5C >> 3), so three READ RECORD calls there means two log
            // records plus the empty third.
            Assert.Equal(3, card.Commands.FindAll(c => c.StartsWith("00B2") && c.EndsWith("5C00")).Count);
        }

        [Theory]
        [InlineData("00A404000E", "6A82")]
        [InlineData("80A8", "6985")]
        [InlineData("00B20114", "6A83")]
        [InlineData("00B20114", null)]
        public void AnErrorStatusOrALostCardEndsTheReadWithoutACallback(string failing, string status)
        {
            var card = new EmvCard { Log = new List<(decimal, DateTime)>() };
            // A null status turns into a TagLostException, as if the card had been pulled away.
            // Any command not matched gets the card's own answer.
            card.Intercept = command => command.StartsWith(failing) ? status ?? throw new TagLostException() : null;

            Assert.Empty(Read(card).Reads);
            // The failing command must be the last one sent, so the reader stops at the first
            // error.
            Assert.StartsWith(failing, card.Commands[^1]);
        }

        [Theory]
        [InlineData("9F")]
        [InlineData("00")]
        public void ATagCutOffOrMissingAtTheEndOfTheDataFailsTheRead(string data)
        {
            // "9F" opens a two-byte BER-TLV tag whose second byte never comes. "00" is a padding
            // byte, and the data ends straight after it.
            var stream = new TLInputStream(new System.IO.MemoryStream(Convert.FromHexString(data)));

            Assert.Throws<System.IO.EndOfStreamException>(() => stream.ReadTag());
        }
    }
}
