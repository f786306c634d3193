using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CreditCardManager.Views;
using Xunit;

namespace CreditCardManager.Tests
{
    public class CardTests
    {
        [Fact]
        public void AddValidatesThenStoresListsAndSchedulesTheCard()
        {
            using var app = new AppHost();
            app.Screen.Tap("Add");
            app.Screen.Tap("Save");
            // Saving an empty form stops at the first check. The dialog must be answered before
            // the next touch, because Screen refuses touches while a dialog is open.
            Assert.Contains("[dialog] Warning: Description field is required.", app.Text);
            app.Screen.Answer("OK");
            app.Screen.Type("Card Description*", "Visa Gold");
            app.Screen.Type("Last 4 Digits Card Number*", "1111");
            // The description and last four digits are filled in, so the amount "abc" is the next
            // check to fail.
            app.Screen.Type("Card Amount*", "abc");
            app.Screen.Pick("Payment Due Day*", "25");
            app.Screen.Pick("Statement Day*", "10");
            app.Screen.Tap("Save");
            Assert.Contains("[dialog] Warning: Amount should be valid numeral.", app.Text);
            app.Screen.Answer("OK");

            // The same year string is picked in the year picker and then expected in the card's
            // row.
            var year = (DateTime.Now.Year + 1).ToString();
            app.Screen.Type("Card Amount*", "1000");
            app.Screen.Pick("Card Type*", "VISA");
            app.Screen.Type("Holder Name", "JANE DOE");
            app.Screen.Pick("Due Date*", "7");
            app.Screen.Pick("Due Date* (2)", year);
            // Tapping the image by its file name toggles it to the checked file shown on the next
            // line.
            app.Screen.Tap("pinkrect.png");
            Assert.Contains("[image] pinkrectcheck.png", app.Text);
            app.Screen.Flip("Payment Due Day Alert");
            app.Screen.Flip("Payment Due Day Second Alert");
            app.Screen.Tap("Save");

            Assert.IsType<HomeView>(app.Screen.Page);
            // The row's parts come from the ViewCell's labels and images, joined by " | ". The
            // month shows as "07", and the doubled braces yield the context action list
            // "{Delete}".
            Assert.Equal(new[] { $"[row] [redcreditcard.png] | Visa Gold | **** **** **** 1111 | 07 | / | {year} | JANE DOE | [visa_icon.png] {{Delete}}" }, app.Rows);
            // Both alerts were flipped on, so one card gives two alarms and one Settings row.
            Assert.Equal(2, app.System.AlarmManager.Alarms.Count);
            Assert.Equal(1, app.Count("Settings"));

            app.AddCard("Master Silver", type: "MasterCard", last4: "5454");
            Assert.Equal(2, app.Rows.Length);
            Assert.Contains("[mastercard_icon.png]", app.Rows[1]);
        }

        [Fact]
        public void EditShowsTheNewValuesAndReschedulesTheChangedReminder()
        {
            using var app = new AppHost();
            app.AddCard("Visa Gold", alert: true, alertDays: 2);
            // Only the first alert is on, so there is exactly one alarm to compare against after
            // the edit.
            var alarm = app.System.AlarmManager.Alarms.Single();

            app.Screen.TapRow("Visa Gold");
            Assert.Contains("[entry] Card Description*: \"Visa Gold\"", app.Text);
            Assert.Contains("[picker] Card Type*: VISA", app.Text);
            Assert.Contains("[picker] Payment Due Day Alert: 2", app.Text);
            app.Screen.Type("Card Description*", "Visa Platinum");
            app.Screen.Pick("Payment Due Day Alert", "7");
            app.Screen.Tap("Save");

            Assert.Contains("Visa Platinum", app.Rows.Single());
            var rescheduled = app.System.AlarmManager.Alarms.Single();
            // The changed reminder replaces the alarm under the same key instead of adding a
            // second one.
            Assert.Equal(alarm.Key, rescheduled.Key);
            var at = DateTimeOffset.FromUnixTimeMilliseconds(rescheduled.Value.TriggerAtMillis).LocalDateTime;
            Assert.NotEqual(alarm.Value.TriggerAtMillis, rescheduled.Value.TriggerAtMillis);
            // Payment due day 25 minus 7 alert days gives the 18th, and the reminder fires at 9
            // o'clock.
            Assert.Equal((18, 9), (at.Day, at.Hour));
            var alerts = File.ReadAllText(Path.Combine(app.DataFolder, "alarms.json"));
            Assert.Contains("\"AlertDays\":7", alerts);
            Assert.Contains("\"Description\":\"Visa Platinum\"", alerts);
        }

        [Fact]
        public void DeleteAsksThenRemovesTheCardAndItsReminders()
        {
            using var app = new AppHost();
            app.AddCard("Visa Gold", alert: true, secondAlert: true);

            app.Screen.RowAction("Visa Gold", "Delete");
            Assert.Contains("[dialog] Warning: Are you sure you want to remove this item? [Cancel] [OK]", app.Text);
            // Cancel leaves the row, both alarms and the database untouched.
            app.Screen.Answer("Cancel");
            Assert.Single(app.Rows);
            Assert.Equal(2, app.System.AlarmManager.Alarms.Count);

            app.Screen.RowAction("Visa Gold", "Delete");
            app.Screen.Answer("OK");
            Assert.Empty(app.Rows);
            // Confirming removes the card row, its Settings row and every alarm of the card.
            Assert.Equal(0, app.Count("CreditCards"));
            Assert.Equal(0, app.Count("Settings"));
            Assert.Empty(app.System.AlarmManager.Alarms);
        }

        [Fact]
        public void BalancesListTheCardsAndOpenTheirBalancePage()
        {
            using var app = new AppHost();
            app.AddCard("Visa Gold", amount: "1000", paymentDueDay: 25);
            app.AddCard("Master Silver", amount: "500");

            app.Menu("Balances");
            // With no transactions, the due amount and the progress are zero and the balance
            // equals the card amount.
            Assert.Equal(new[] { "[row] Visa Gold | Due Amount | 0.00 | progress 0.00 | Balance | 1000.00", "[row] Master Silver | Due Amount | 0.00 | progress 0.00 | Balance | 500.00" }, app.Rows);
            app.Screen.TapRow("Visa Gold");

            Assert.IsType<CreditCardBalanceView>(app.Screen.Page);
            var balance = Balance(app);
            Assert.Equal(("0.00", "0.00", "1000.00", "1000.00"), (balance.Due, balance.Outstanding, balance.Available, balance.Amount));
        }

        [Fact]
        public void ACardsTransactionsAreAddedEditedAndDeletedAndTheBalanceFollows()
        {
            using var app = new AppHost();
            app.AddCard("Visa Gold", amount: "1000");
            app.Menu("Balances");
            app.Screen.TapRow("Visa Gold");
            // "Edit" on the balance page opens the card's transaction list with its entry form.
            app.Screen.Tap("Edit");

            Assert.IsType<CreditCardTransactionsView>(app.Screen.Page);
            app.Screen.Type("Description", "Movie");
            app.Screen.Pick("Description", "Entertainment");
            // No amount has been typed yet, so saving stops at the numeral check.
            app.Screen.Tap("fa-save");
            Assert.Contains("[dialog] Warning: Amount should be valid numeral.", app.Text);
            app.Screen.Answer("OK");
            app.Screen.Type("Amount*", "50");
            app.Screen.Tap("fa-save");
            app.Screen.Type("Description", "Salary");
            app.Screen.Type("Amount*", "200");
            app.Screen.Pick("Amount*", "Income");
            app.Screen.Tap("fa-save");
            Assert.Equal(2, app.Rows.Length);

            app.Screen.RowAction("Movie", "Edit");
            Assert.Contains("[entry] Description: \"Movie\"", app.Text);
            app.Screen.Type("Amount*", "60");
            app.Screen.Tap("fa-save");
            // After the edit, the Movie row shows the new amount 60.00 and keeps the Expense type.
            Assert.Contains(app.Rows, r => r.Contains("| Movie | Expense") && r.Contains("| 60.00"));

            app.Screen.RowAction("Salary", "Delete");
            app.Screen.Answer("OK");
            Assert.Single(app.Rows);
            Assert.Equal(1, app.Count("Transactions"));

            app.Screen.Back();
            Assert.IsType<CreditCardBalanceView>(app.Screen.Page);
            // Only the 60 expense is left after the Salary income was deleted, so 1000 - 60 gives
            // an available balance of 940.00.
            Assert.Equal(("-60.00", "940.00"), (Balance(app).Outstanding, Balance(app).Available));
        }

        /// <summary>The statement date the balance counts from: this month's statement day once it has passed, else last month's (its last day when shorter).</summary>
        static DateTime StatementDate(int day)
        {
            // Worked examples, taking today as the 15th: day 10 gives the 10th of this month; day
            // 15 is not below 15 and gives the 15th of last month; day 31 with February as last
            // month gives its last day. The result always lies before today.
            var today = DateTime.Today;
            if (day < today.Day)
                return new DateTime(today.Year, today.Month, day);
            var last = today.AddMonths(-1);
            return new DateTime(last.Year, last.Month, Math.Min(day, DateTime.DaysInMonth(last.Year, last.Month)));
        }

        /// <summary>
        /// On the first of a month, case 0 falls back to day 1, which is today, so it takes the
        /// last-month branch like case 1.
        /// </summary>
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(31)]
        public void DueAmountCountsWhatLiesBeforeTheStatementDate(int statementDay)
        {
            // 0: the day before today (this month's statement day), 1: today (last month's), 31: past the end of a shorter month.
            statementDay = statementDay == 0 ? Math.Max(1, DateTime.Today.Day - 1) : statementDay == 1 ? DateTime.Today.Day : statementDay;
            using var app = new AppHost();
            app.AddCard("Visa Gold", amount: "1000", statementDay: statementDay);
            var statement = StatementDate(statementDay);
            // Since the statement date is always before today, the three transactions fall on
            // three different days: before it, on it and today.
            app.AddTransaction("Visa Gold", "Before", "100", statement.AddDays(-1));
            app.AddTransaction("Visa Gold", "On", "30", statement);
            app.AddTransaction("Visa Gold", "Today", "10", DateTime.Today);

            app.Menu("Balances");
            app.Screen.TapRow("Visa Gold");

            var balance = Balance(app);
            // Only the 100 before the statement date is due. The 30 and 10 on or after it make the
            // outstanding -40, and 1000 - 140 = 860 is available.
            Assert.Equal(("-100.00", "-40.00", "860.00"), (balance.Due, balance.Outstanding, balance.Available));
        }

        [Fact]
        public void DueAmountIsNeverAboveZero()
        {
            using var app = new AppHost();
            // A statement day of today puts the statement date in last month, and both
            // transactions fall the day before it.
            app.AddCard("Visa Gold", amount: "1000", statementDay: DateTime.Today.Day);
            var before = StatementDate(DateTime.Today.Day).AddDays(-1);
            app.AddTransaction("Visa Gold", "Refund", "500", before, type: "Income");
            app.AddTransaction("Visa Gold", "Shop", "100", before);

            app.Menu("Balances");
            app.Screen.TapRow("Visa Gold");

            var balance = Balance(app);
            // The net before the statement is +500 - 100 = +400. The due amount is clamped to
            // 0.00, while the outstanding balance keeps the 400 and the available balance rises to
            // 1400.
            Assert.Equal(("0.00", "400.00", "1400.00"), (balance.Due, balance.Outstanding, balance.Available));
        }

        static (string Due, string Outstanding, string Available, string Amount) Balance(AppHost app)
        {
            // The pattern below separates lines with \n only, so carriage returns from the
            // environment's newline are removed first.
            var text = app.Text.Replace("\r", "");
            // The pattern relies on the balance page's label order, with the unnamed lines in
            // between skipped by ".*". A change in that order makes the match fail, and the assert
            // then prints the whole screen.
            var match = Regex.Match(text, @"\[label\] Due Amount by\n.*\n.*\n\[label\] (?<due>.*)\n\[label\] Outstanding Balance\n\[label\] (?<out>.*)\n.*\n\[label\] Available Balance\n\[label\] (?<avail>.*)\n\[label\] /\n\[label\] (?<amount>.*)");
            Assert.True(match.Success, text);
            return (match.Groups["due"].Value, match.Groups["out"].Value, match.Groups["avail"].Value, match.Groups["amount"].Value);
        }
    }
}
