using System.IO;
using System.Linq;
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
        public void StartShowsTheMenuAndTheEmptyCardListOnAMigratedDatabase()
        {
            using var app = new AppHost();

            Assert.IsType<HomeView>(app.Screen.Page);
            Assert.Contains("You do not have any credit cards yet.", app.Text);
            app.Screen.OpenMenu();
            Assert.Contains("[menu] Credit Cards | Balances | Transactions | Settings | About", app.Text);

            using var connection = new SqliteConnection($"Data Source={Path.Combine(app.DataFolder, "CreditCards.db")}");
            connection.Open();
            var command = connection.CreateCommand();
            command.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table'";
            using var tables = command.ExecuteReader();
            var names = new System.Collections.Generic.List<string>();
            while (tables.Read())
                names.Add(tables.GetString(0));
            Assert.Contains("CreditCards", names);
            Assert.Contains("Transactions", names);
            Assert.Contains("Settings", names);
        }
    }
}
