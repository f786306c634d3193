/*
 * Exercises the transactions page: the list grouped under date headers, the bar chart of totals
 * per type with its legend, and the add, edit, delete and date-range flows. AddCard and
 * AddTransaction on AppHost seed the data. app.Rows gives the list as header and row strings.
 * Chart reads the rendered Microcharts ChartView and the legend labels, so the assertions check
 * what is drawn on screen.
 */
using System;
using System.Linq;
using CreditCardManager.Converters;
using CreditCardManager.Views;
using Microcharts.Forms;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xunit;

namespace CreditCardManager.Tests
{
    public class TransactionsTests
    {
        /// <summary>
        /// Day.month.year, the format the list headers and date fields show.
        /// </summary>
        static string Day(DateTime date) => date.ToString("dd.MM.yyyy");

        /// <summary>The chart's bars as "value label" and the legend's names, in order.</summary>
        static (string[] Bars, string[] Legend) Chart(AppHost app)
        {
            // One value label per chart entry, in the chart's own order.
            var bars = app.Screen.Find<ChartView>().Chart.Entries.Select(e => e.ValueLabel).ToArray();
            // Legend names come from the spans of every formatted Label; whitespace-only spans are
            // dropped, so only the names remain.
            var legend = app.Screen.FindAll<Label>().Where(l => l.FormattedText != null)
                .SelectMany(l => l.FormattedText.Spans).Where(s => !string.IsNullOrWhiteSpace(s.Text)).Select(s => s.Text).ToArray();
            return (bars, legend);
        }

        [Fact]
        public void TheListGroupsLastMonthsTransactionsByDayWithAChartByExpenseType()
        {
            using var app = new AppHost();
            app.Menu("Transactions");
            // With no transactions the chart has no entries and the legend is empty.
            Assert.Empty(Chart(app).Bars);
            Assert.Empty(Chart(app).Legend);

            app.AddCard("Visa Gold");
            app.AddCard("Master Silver", type: "MasterCard", last4: "5454");
            var today = DateTime.Today;
            app.AddTransaction("Visa Gold", "Taxi", "30", today.AddDays(-3), "Transport");
            app.AddTransaction("Master Silver", "Lunch", "12.50", today, "Food");
            app.AddTransaction("Visa Gold", "Salary", "200", today.AddDays(-10), "Other", "Income");
            app.AddTransaction("Visa Gold", "Dinner", "20", today, "Food");
            // Forty days back falls outside the default one-month range, so this row is not listed
            // and adds nothing to the Travel bar.
            app.AddTransaction("Visa Gold", "Old", "99", today.AddDays(-40), "Travel");
            app.Menu("Transactions");

            // Newest day first; within a day, rows keep the order they were added in (Lunch before
            // Dinner). Amounts show two decimals, and the income row carries its own icon.
            Assert.Equal(new[]
            {
                $"[header] {Day(today)}",
                $"[row] [fa-cutlery] | Lunch | Expense | / | {Day(today)} | 12.50 {{Delete}}",
                $"[row] [fa-cutlery] | Dinner | Expense | / | {Day(today)} | 20.00 {{Delete}}",
                $"[header] {Day(today.AddDays(-3))}",
                $"[row] [fa-car] | Taxi | Expense | / | {Day(today.AddDays(-3))} | 30.00 {{Delete}}",
                $"[header] {Day(today.AddDays(-10))}",
                $"[row] [fa-arrow-up] | Salary | Income | / | {Day(today.AddDays(-10))} | 200.00 {{Delete}}",
            }, app.Rows);
            var (bars, legend) = Chart(app);
            // Bars run from the largest total down: Other 200 from the income, Food 12.50 + 20 =
            // 32.50, Transport 30. The other seven types show 0.00, including Travel, whose only
            // amount is out of range.
            Assert.Equal(new[] { "200.00", "32.50", "30.00", "0.00", "0.00", "0.00", "0.00", "0.00", "0.00", "0.00" }, bars);
            Assert.Equal(new[] { "Other", "Food", "Transport", "Clothing", "Entertainment", "Travel", "Utilities", "Healthcare", "Education", "Loan" }, legend);
            var converter = new ExpenseToColorConverter();
            // The colour at each position equals the converter's colour for the legend name there,
            // so colours follow the names after sorting; null is passed for the target type,
            // parameter and culture.
            Assert.Equal(legend.Select(name => ((Color)converter.Convert(name, null, null, null)).ToSKColor()), app.Screen.Find<ChartView>().Chart.Entries.Select(e => e.Color));
        }

        [Fact]
        public void AddNeedsACardAndNamesAnUndescribedTransactionByItsType()
        {
            using var app = new AppHost();
            app.AddCard("Visa Gold");
            app.Menu("Transactions");
            app.Screen.Tap("Add");

            Assert.IsType<EditTransactionView>(app.Screen.Page);
            // A new transaction starts with today's date, the Other type and Expense.
            Assert.Contains($"[date] Date*: {Day(DateTime.Today)}", app.Text);
            Assert.Contains("[picker] Description: Other", app.Text);
            Assert.Contains("[picker] Amount*: Expense", app.Text);
            app.Screen.Type("Amount*", "12");
            app.Screen.Tap("Save");
            // Saving without a card warns and keeps the form open with nothing stored.
            Assert.Contains("[dialog] Warning: Card field is required.", app.Text);
            app.Screen.Answer("OK");

            app.Screen.Pick("Card*", "Visa Gold");
            app.Screen.Pick("Description", "Food");
            app.Screen.Tap("Save");

            Assert.IsType<TransactionsView>(app.Screen.Page);
            // With no description typed, the chosen type "Food" becomes the row's name.
            Assert.Equal(new[] { $"[header] {Day(DateTime.Today)}", $"[row] [fa-cutlery] | Food | Expense | / | {Day(DateTime.Today)} | 12.00 {{Delete}}" }, app.Rows);
        }

        [Fact]
        public void TappingARowEditsIt()
        {
            using var app = new AppHost();
            app.AddCard("Visa Gold");
            app.AddTransaction("Visa Gold", "Taxi", "30", DateTime.Today, "Transport");

            // Tapping a row opens the edit form filled in from that transaction.
            app.Screen.TapRow("Taxi");
            Assert.Contains("[picker] Card*: Visa Gold", app.Text);
            Assert.Contains("[entry] Description: \"Taxi\"", app.Text);
            app.Screen.Type("Amount*", "35");
            app.Screen.Tap("Save");

            Assert.EndsWith("| 35.00 {Delete}", app.Rows.Last());
            // The single bar updates to the edited amount as well as the row.
            Assert.Equal("35.00", Chart(app).Bars[0]);
        }

        [Fact]
        public void DeleteAsksThenRemovesTheTransactionFromTheListTheDatabaseAndTheChart()
        {
            using var app = new AppHost();
            app.AddCard("Visa Gold");
            app.AddTransaction("Visa Gold", "Taxi", "30", DateTime.Today, "Transport");
            app.AddTransaction("Visa Gold", "Lunch", "10", DateTime.Today, "Food");

            app.Screen.RowAction("Taxi", "Delete");
            // Delete asks first, with Cancel and OK choices.
            Assert.Contains("[dialog] Warning: Are you sure you want to remove this item? [Cancel] [OK]", app.Text);
            app.Screen.Answer("OK");

            Assert.DoesNotContain(app.Rows, r => r.Contains("Taxi"));
            // Count reads the Transactions table, showing the row left the database, not just the
            // list.
            Assert.Equal(1, app.Count("Transactions"));
            // Food's 10 now leads the chart, followed by Other at 0.00.
            Assert.Equal(new[] { "Food", "Other" }, Chart(app).Legend.Take(2));
            Assert.Equal(new[] { "10.00", "0.00" }, Chart(app).Bars.Take(2));
        }

        [Fact]
        public void ChoosingDatesShowsThatRangeAndCancelKeepsIt()
        {
            using var app = new AppHost();
            app.AddCard("Visa Gold");
            var old = DateTime.Today.AddDays(-60);
            app.AddTransaction("Visa Gold", "Old", "99", old, "Travel");
            app.AddTransaction("Visa Gold", "New", "10", DateTime.Today);
            // Sixty days back is outside the default range, so Old is hidden at first.
            Assert.DoesNotContain(app.Rows, r => r.Contains("Old"));

            app.Screen.Tap("fa-calendar");
            Assert.IsType<ChooseDatesPopupView>(app.Screen.Page);
            Assert.Contains($"[date] From: {Day(DateTime.Today.AddMonths(-1))}", app.Text);
            Assert.Contains($"[date] To: {Day(DateTime.Today)}", app.Text);
            // A range from the day before Old up to Old's day holds only that transaction.
            app.Screen.SetDate("From", old.AddDays(-1));
            app.Screen.SetDate("To", old);
            app.Screen.Tap("Save");

            Assert.IsType<TransactionsView>(app.Screen.Page);
            Assert.Equal(new[] { $"[header] {Day(old)}", $"[row] [fa-plane] | Old | Expense | / | {Day(old)} | 99.00 {{Delete}}" }, app.Rows);
            Assert.Equal("99.00", Chart(app).Bars[0]);

            app.Screen.Tap("fa-calendar");
            app.Screen.SetDate("From", DateTime.Today);
            // Cancel drops the unsaved From date, so the range chosen before stays and Old is
            // still listed.
            app.Screen.Tap("Cancel");
            Assert.IsType<TransactionsView>(app.Screen.Page);
            Assert.Contains("Old", app.Rows.Last());
        }
    }
}
