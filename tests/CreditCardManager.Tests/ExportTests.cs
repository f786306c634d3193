/*
 * Exercises the CSV export on the Transactions page, which works through three gates in turn: an
 * in-app purchase, a storage permission prompt, and mounted external storage. Only when all three
 * pass does it write Documents/CreditCardTransactions.csv. Each test builds an app holding two
 * transactions with WithTransactions. Where payment must succeed, the test swaps
 * CrossInAppBilling.Current for the PaidStore stub. The tests then check the dialogs shown, the
 * prompts raised, the file on disk and the saved export setting.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using Xunit;

namespace CreditCardManager.Tests
{
    public class ExportTests
    {
        /// <summary>A store where the user pays: purchases complete and are kept. Only tests use it.</summary>
        sealed class PaidStore : IInAppBilling
        {
            /// <summary>
            /// Holds every purchase made through this store, so a test can count how many times
            /// payment was actually asked for.
            /// </summary>
            public List<InAppBillingPurchase> Purchases { get; } = new List<InAppBillingPurchase>();
            public Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase) => Task.FromResult(true);
            public Task DisconnectAsync() => Task.CompletedTask;
            public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType) => Task.FromResult<IEnumerable<InAppBillingPurchase>>(Purchases.ToList());

            public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload)
            {
                // Each purchase comes back already in the Purchased state, so the export sees a
                // successful payment at once.
                var purchase = new InAppBillingPurchase { Id = "1", ProductId = productId, State = PurchaseState.Purchased };
                Purchases.Add(purchase);
                return Task.FromResult(purchase);
            }
        }

        /// <summary>
        /// This path under the emulated external storage is where the export writes, and the place
        /// the tests check for the file.
        /// </summary>
        static string Csv(AppHost app) => Path.Combine(app.System.ExternalStorageDirectory, "Documents", "CreditCardTransactions.csv");

        static AppHost WithTransactions()
        {
            var app = new AppHost();
            app.AddCard("Visa Gold");
            app.Menu("Transactions");
            // The second description holds a comma, so its CSV line must quote the field, as
            // expected further down.
            foreach (var (description, amount, type, expense) in new[] { ("Coffee", "12.5", "Expense", "Other"), ("Salary, December", "300", "Income", "Food") })
            {
                app.Screen.Tap("Add");
                app.Screen.Pick("Card*", "Visa Gold");
                app.Screen.Type("Description", description);
                // Each tuple's last field is a category ("Other", "Food"), picked in the picker
                // next to Description, and it becomes the CSV's last column.
                app.Screen.Pick("Description", expense);
                app.Screen.Type("Amount*", amount);
                app.Screen.Pick("Amount*", type);
                app.Screen.Tap("Save");
            }
            // Opening Transactions again returns to the list, so both saved rows are on screen
            // before an export is tapped.
            app.Menu("Transactions");
            return app;
        }

        [Fact]
        public void ANewUserIsAskedToPayAndNothingIsWritten()
        {
            using var app = WithTransactions();

            app.Screen.Tap("fa-download");

            Assert.Contains("[dialog] Credit Card Manager: Unable to process payment. Please try again. [OK]", app.Text);
            app.Screen.Answer("OK");
            Assert.False(File.Exists(Csv(app)));
            Assert.Empty(app.System.Prompts);
            // A failed payment must leave the stored export flag off, so the next tap asks for
            // payment again.
            Assert.False(CommonServiceLocator.ServiceLocator.Current.GetInstance<Interfaces.ISettings>().IsExportEnabled);
        }

        [Fact]
        public void APaidExportAsksForStorageAndWritesTheShownTransactions()
        {
            using var app = WithTransactions();
            var store = new PaidStore();
            CrossInAppBilling.Current = store;
            // The screen text is captured before the export, so the shown row format can be
            // compared with the CSV line.
            var shown = app.Text;

            app.Screen.Tap("fa-download");

            Assert.Contains("[dialog] Credit Card Manager: Thank you for your purchase! [OK]", app.Text);
            Assert.Contains("[prompt] Allow Credit Card Manager to use READ_EXTERNAL_STORAGE, WRITE_EXTERNAL_STORAGE?", app.Text);
            app.Screen.Answer("Allow");
            Assert.Contains("[dialog] Export: Transactions are saved to: Documents/CreditCardTransactions.csv. [OK]", app.Text);
            var date = System.DateTime.Today.ToString("dd.MM.yyyy");
            Assert.Contains($"| Coffee | Expense | / | {date} | 12.50", shown);
            // Both sides are sorted, so the check ignores the order in which rows are written.
            // Amounts get two decimals in the CSV too (300 becomes 300.00).
            Assert.Equal(new[] { $"Visa Gold,Coffee,{date},12.50,Expense,Other", $"Visa Gold,\"Salary, December\",{date},300.00,Income,Food" }.OrderBy(l => l),
                File.ReadAllLines(Csv(app)).OrderBy(l => l));
            // Two dialogs are still open (the thank-you and the saved-to message), and each needs
            // its own OK.
            app.Screen.Answer("OK");
            app.Screen.Answer("OK");

            // Paid once: after a restart with a store that holds no purchase, the saved setting lets the export through.
            File.Delete(Csv(app));
            app.Restart();
            CrossInAppBilling.Current = new InAppBillingImplementation();
            app.Menu("Transactions");
            app.Screen.Tap("fa-download");
            app.Screen.Answer("Allow");
            Assert.DoesNotContain("Credit Card Manager:", app.Text);
            Assert.Contains("Transactions are saved to: Documents/CreditCardTransactions.csv.", app.Text);
            // The file was deleted before the restart, so its two lines come from the second
            // export alone.
            Assert.Equal(2, File.ReadAllLines(Csv(app)).Length);
            // A single purchase shows the second export never reached the paying store.
            Assert.Single(store.Purchases);
        }

        [Fact]
        public void DeniedStorageWritesNothingAndUnmountedStorageFails()
        {
            using var app = WithTransactions();
            CrossInAppBilling.Current = new PaidStore();

            app.Screen.Tap("fa-download");
            app.Screen.Answer("Deny");
            // This OK dismisses the thank-you dialog, so no dialog or prompt is left open after
            // the denial.
            app.Screen.Answer("OK");
            Assert.Empty(app.Screen.Lines().Where(l => l.StartsWith("[dialog]") || l.StartsWith("[prompt]")));
            Assert.False(File.Exists(Csv(app)));

            // Once denied, the next export tells the user to grant it instead of asking again.
            app.Screen.Tap("fa-download");
            Assert.Contains("[dialog] Error: Please grand access to storage [OK]", app.Text);
            Assert.Empty(app.System.Prompts);
            app.Screen.Answer("OK");

            // Granting both permissions directly skips the prompt, so the export goes on and fails
            // on the unmounted storage instead.
            app.System.GrantedPermissions.Add("android.permission.READ_EXTERNAL_STORAGE");
            app.System.GrantedPermissions.Add("android.permission.WRITE_EXTERNAL_STORAGE");
            app.System.ExternalStorageMounted = false;
            app.Screen.Tap("fa-download");
            Assert.Contains("[dialog] Error: Export failed. [OK]", app.Text);
            Assert.False(File.Exists(Csv(app)));
        }
    }
}
