/*
 * Checks what a fresh AppHost shows on start and what survives app.Restart. One test opens the
 * app's SQLite file directly with Microsoft.Data.Sqlite and lists the table names in sqlite_master
 * to show the schema exists. Another opens each side-menu entry in turn. The third changes
 * settings before a restart and reads them back through a newly resolved ISettings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CommonServiceLocator;
using CreditCardManager.Interfaces;
using CreditCardManager.Views;
using Microsoft.Data.Sqlite;
using Xunit;

namespace CreditCardManager.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheEmptyCardListOnAMigratedDatabase()
        {
            using var app = new AppHost();

            Assert.IsType<HomeView>(app.Screen.Page);
            Assert.Contains("You do not have any credit cards yet.", app.Text);
            // Opens the database file the app keeps in its data folder, separately from the app's
            // own connection.
            using var connection = new SqliteConnection($"Data Source={Path.Combine(app.DataFolder, "CreditCards.db")}");
            connection.Open();
            var command = connection.CreateCommand();
            // sqlite_master holds the schema; the type filter keeps only tables.
            command.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table'";
            var tables = new List<string>();
            using (var reader = command.ExecuteReader())
                while (reader.Read())
                    tables.Add(reader.GetString(0));
            Assert.Contains("CreditCards", tables);
            Assert.Contains("Transactions", tables);
            Assert.Contains("Settings", tables);
        }

        [Fact]
        public void EachMenuEntryOpensItsPage()
        {
            using var app = new AppHost();

            app.Screen.OpenMenu();
            Assert.Contains("[menu] Credit Cards | Balances | Transactions | Settings | About", app.Text);
            var pages = new Dictionary<string, Type>
            {
                ["Balances"] = typeof(CreditCardBalancesView),
                ["Transactions"] = typeof(TransactionsView),
                ["Settings"] = typeof(SettingsView),
                ["About"] = typeof(AboutView),
                ["Credit Cards"] = typeof(HomeView),
            };
            foreach (var entry in pages)
            {
                app.Menu(entry.Key);
                Assert.IsType(entry.Value, app.Screen.Page);
                // Each navigation also closes the side menu, so its "[menu]" line is gone from the
                // text.
                Assert.DoesNotContain("[menu]", app.Text);
            }
        }

        [Fact]
        public void ASecondStartKeepsSavedSettingsAndTheDatabase()
        {
            using var app = new AppHost();
            app.AddCard("Visa Gold");
            var settings = ServiceLocator.Current.GetInstance<ISettings>();
            settings.Alert = 3;
            // Wait blocks until the save task finishes, so the value is stored before the restart.
            settings.SaveSettings().Wait();
            // Changed only in memory after the save, so the restart brings back the stored 0; only
            // values that SaveSettings wrote survive.
            settings.SecondAlert = 5;

            app.Restart();

            // Resolved again after the restart instead of reusing the earlier reference.
            settings = ServiceLocator.Current.GetInstance<ISettings>();
            Assert.Equal(3, settings.Alert);
            Assert.Equal(0, settings.SecondAlert);
            Assert.Contains("Visa Gold", app.Text);
        }
    }
}
