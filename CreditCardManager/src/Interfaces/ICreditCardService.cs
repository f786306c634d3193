/*
 * Defines the card data operations used across the app. It covers creating the database context;
 * loading, adding, updating and removing cards; and adding, updating or deleting their
 * transactions and settings. It also queries transactions by date range and turns alert settings
 * into scheduled reminders. For each alert setting it yields pairs of an int and a date, plus a
 * body text, with a shared title and a second-alert id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CreditCardManager.Database;
using CreditCardManager.Database.Models;
using CreditCardManager.Infrastructure;

namespace CreditCardManager.Interfaces
{
    public interface ICreditCardService
    {
        string AlertTitle { get; }
        int SecondAlertId { get; }

        CreditCardsContext CrateOrUpdateDatabase();

        Task<List<CreditCard>> GetCreditCardsAsync();

        List<CreditCard> GetSimpleCreditCards();

        Task AddCreditCardAsync(CreditCard model);

        Task AddOrUpdateTransactionAsync(CreditCard model, Transaction transaction);

        Task UpdateCreditCardAsync(CreditCard model);

        Task AddSettings(CreditCard model, Settings settings);

        Task UpdateSettings(CreditCard model, Settings settings);

        List<Settings> GetAlerts(IHelperService helperService);

        List<KeyValuePair<int, DateTime>> GetAlertDates(Settings setting);

        string GetAlertBody(Settings alert);

        Task DeleteTransactionsAsync(CreditCard model, List<Transaction> transactions);

        Task RemoveCreditCardAsync(CreditCard model);

        Task<List<Transaction>> GetTransactionsAsync(DateTime fromDate, DateTime toDate);

        /// <summary>
        /// Pairs each ExpenseType with a string to show for it.
        /// </summary>
        List<KeyValuePair<ExpenseType, string>> GetExpenseTypes();
    }
}
