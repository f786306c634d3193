/*
 * Starts the app as Android does, on the Android stand-in, with its own empty app data folder,
 * and gives the tests its screen. Static state that outlives an app run in one test process
 * (MessagingCenter subscribers, popups, the fingerprint sensor, the store) is reset first.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.StandIn;
using CreditCardManager.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CreditCardManager.Tests
{
    public sealed class AppHost : IDisposable
    {
        readonly Action<AndroidSystem> setup;

        public AppHost(Action<AndroidSystem> setup = null)
        {
            this.setup = setup;
            DataFolder = Path.Combine(Path.GetTempPath(), "ccm-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
            typeof(MessagingCenter).GetMethod("ClearSubscribers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            while (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
            Plugin.Fingerprint.FingerprintSensor.HasEnrolledFinger = false;
            Plugin.InAppBilling.CrossInAppBilling.Current = new Plugin.InAppBilling.InAppBillingImplementation();
            Start();
        }

        public string DataFolder { get; }
        public AndroidSystem System { get; private set; }
        public Screen Screen => Screen.Current;
        public MainActivity Activity => System.Activities.OfType<MainActivity>().SingleOrDefault();
        public string Text => Screen.ToString();

        /// <summary>Starts the app's process anew on the same data, as after the app was closed.</summary>
        public void Restart()
        {
            AssertNoCrash();
            Start();
        }

        void Start()
        {
            System = new AndroidSystem(typeof(MainActivity).Assembly);
            setup?.Invoke(System);
            System.Launch();
        }

        public void Pump() => System.Looper.Pump();

        /// <summary>Opens a menu entry as the user does: the hamburger, then the entry.</summary>
        public void Menu(string entry)
        {
            Screen.OpenMenu();
            Screen.Tap(entry);
        }

        /// <summary>Adds a card through Credit Cards -> Add -> the card form -> Save.</summary>
        public void AddCard(string description, string type = "VISA", string last4 = "1111", string holder = "JANE DOE", string amount = "1000",
            int paymentDueDay = 25, int statementDay = 10, bool alert = false, int alertDays = 2, bool secondAlert = false, int secondAlertDays = 1)
        {
            if (!(Screen.Page is CreditCardManager.Views.HomeView))
                Menu("Credit Cards");
            Screen.Tap("Add");
            Screen.Type("Card Description*", description);
            Screen.Pick("Card Type*", type);
            Screen.Type("Last 4 Digits Card Number*", last4);
            Screen.Type("Holder Name", holder);
            Screen.Type("Card Amount*", amount);
            Screen.Pick("Payment Due Day*", paymentDueDay.ToString());
            Screen.Pick("Statement Day*", statementDay.ToString());
            Screen.Pick("Payment Due Day Alert", alertDays.ToString());
            Screen.Pick("Payment Due Day Second Alert", secondAlertDays.ToString());
            if (alert)
                Screen.Flip("Payment Due Day Alert");
            if (secondAlert)
                Screen.Flip("Payment Due Day Second Alert");
            Screen.Tap("Save");
        }

        /// <summary>Adds a transaction through Transactions -> Add -> the edit page -> Save.</summary>
        public void AddTransaction(string card, string description, string amount, DateTime date, string expenseType = "Other", string type = "Expense")
        {
            if (!(Screen.Page is CreditCardManager.Views.TransactionsView))
                Menu("Transactions");
            Screen.Tap("Add");
            Screen.Pick("Card*", card);
            Screen.Type("Description", description);
            Screen.Pick("Description", expenseType);
            Screen.Type("Amount*", amount);
            Screen.Pick("Amount*", type);
            Screen.SetDate("Date*", date);
            Screen.Tap("Save");
        }

        /// <summary>The list rows and group headers shown, without their kind.</summary>
        public string[] Rows => Screen.Lines().Where(l => l.StartsWith("[row] ") || l.StartsWith("[header] ")).ToArray();

        /// <summary>Counts the rows of a table in the app's database file.</summary>
        public long Count(string table)
        {
            using var connection = new Microsoft.Data.Sqlite.SqliteConnection($"Data Source={Path.Combine(DataFolder, "CreditCards.db")}");
            connection.Open();
            var command = connection.CreateCommand();
            command.CommandText = $"SELECT COUNT(*) FROM \"{table}\"";
            return (long)command.ExecuteScalar();
        }

        public void AssertNoCrash() => Assert.True(System.Looper.Crashes.Count == 0, string.Join(Environment.NewLine, System.Looper.Crashes));

        public void Dispose() => AssertNoCrash();
    }
}
