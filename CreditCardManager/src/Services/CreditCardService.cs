/*
 * Stores credit cards, their transactions and their alert settings through CreditCardsContext, and
 * turns alert settings into reminder times and texts. Each data method opens its own short-lived
 * context, so entities read here come back untracked; write methods either reattach the caller's
 * card with Attach or reload the row by Id and copy fields onto it before SaveChangesAsync.
 * CrateOrUpdateDatabase is the one method that hands a live context to its caller. GetAlertDates
 * and GetAlertBody read setting.CreditCard, which GetAlerts loads with each setting.
 */
using CreditCardManager.Database;
using CreditCardManager.Database.Models;
using CreditCardManager.Infrastructure;
using CreditCardManager.Interfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CreditCardManager.Services
{
    public class CreditCardService : ICreditCardService
    {
        public string AlertTitle => "Payment Due Day Reminder";
        /// <summary>
        /// Offset added to a settings Id to key its second reminder, so one card's two reminders
        /// get distinct keys, e.g. Id 7 gives 7 and 10007; keys from different settings stay apart
        /// only while settings Ids are below 10000.
        /// </summary>
        public int SecondAlertId => 10000;

        /// <summary>
        /// The Exists check must run before Migrate, because after migrating the database always
        /// exists; IsDbInit thus records whether it was there beforehand. The returned context is
        /// not disposed here, so the caller owns it.
        /// </summary>
        public CreditCardsContext CrateOrUpdateDatabase()
        {
            var context = new CreditCardsContext();

            ContainerInitializer.IsDbInit = context.Database.GetService<IRelationalDatabaseCreator>().Exists();

            context.Database.Migrate();
            return context;
        }

        public async Task<List<CreditCard>> GetCreditCardsAsync()
        {
            using (var context = new CreditCardsContext())
            {
                // Transactions and settings are included up front because the context is disposed
                // on return; the untracked results are saved only through the update methods
                // below.
                var cards = await context.CreditCards.Include(p => p.Transactions).Include(p => p.Settings).AsNoTracking().ToListAsync();
                return cards;
            }
        }

        public List<CreditCard> GetSimpleCreditCards()
        {
            using (var context = new CreditCardsContext())
            {
                var cards = context.CreditCards.AsNoTracking().ToList();
                return cards;
            }
        }

        public async Task AddCreditCardAsync(CreditCard model)
        {
            using (var context = new CreditCardsContext())
            {
                await context.CreditCards.AddRangeAsync(new[] { model });
                await context.SaveChangesAsync();
            }
        }

        public async Task UpdateCreditCardAsync(CreditCard model)
        {
            using (var context = new CreditCardsContext())
            {
                // First throws InvalidOperationException when no card has model.Id. Copying onto
                // the tracked row means only changed scalar columns are written, and model's
                // transactions and settings are ignored.
                var card = context.CreditCards.First(cc => cc.Id == model.Id);

                card.CardAmount = model.CardAmount;
                card.CardDueDate = model.CardDueDate;
                card.CardHolderName = model.CardHolderName;
                card.CardNumber = model.CardNumber;
                card.CreditCardType = model.CreditCardType;
                card.Description = model.Description;
                card.EmergencyPhoneNumber = model.EmergencyPhoneNumber;
                card.Memo = model.Memo;
                card.PaymentExpiaryDay = model.PaymentExpiaryDay;
                card.TransactionsResetDay = model.TransactionsResetDay;
                card.CardType = model.CardType;
                card.CardColorType = model.CardColorType;
                await context.SaveChangesAsync();
            }
        }

        public async Task AddOrUpdateTransactionAsync(CreditCard model, Transaction transaction)
        {
            using (var context = new CreditCardsContext())
            {
                if (transaction.Id == 0)
                {
                    transaction.CreditCardId = model.Id;
                    transaction.CreditCard = model;

                    // Attach adds the card as unchanged so it is not inserted again, and loading
                    // Transactions fills the collection from the database before the new
                    // transaction is appended.
                    await context.CreditCards.Attach(model).Collection(m => m.Transactions).LoadAsync();

                    model.Transactions.Add(transaction);

                    await context.Transactions.AddAsync(transaction);
                }
                else
                {
                    // CreditCardId is not copied, so an update never moves a transaction to
                    // another card; First throws if the Id is not stored.
                    var transactionInDb = context.Transactions.First(tr => tr.Id == transaction.Id);

                    transactionInDb.Amount = transaction.Amount;
                    transactionInDb.Date = transaction.Date;
                    transactionInDb.Description = transaction.Description;
                    transactionInDb.TransactionType = transaction.TransactionType;
                    transactionInDb.ExpenseType = transaction.ExpenseType;
                }
                await context.SaveChangesAsync();
            }
        }

        public async Task AddSettings(CreditCard model, Settings settings)
        {
            using (var context = new CreditCardsContext())
            {
                // Both key and navigation point at the card, and attaching the card first keeps
                // SaveChangesAsync from inserting it again.
                settings.CreditCardId = model.Id;
                settings.CreditCard = model;

                context.CreditCards.Attach(model);

                model.Settings = settings;
                await context.Settings.AddAsync(settings);
                await context.SaveChangesAsync();
            }
        }

        public async Task UpdateSettings(CreditCard model, Settings settings)
        {
            using (var context = new CreditCardsContext())
            {
                // The row must already exist: FirstOrDefault gives null otherwise and the next
                // line throws. Only the four alert fields are copied.
                var existed = context.Settings.FirstOrDefault(s => s.Id == settings.Id);

                existed.IsAlertEnabled = settings.IsAlertEnabled;
                existed.AlertDays = settings.AlertDays;
                existed.IsSecondAlertEnabled = settings.IsSecondAlertEnabled;
                existed.SecondAlertDays = settings.SecondAlertDays;
                await context.SaveChangesAsync();
            }
        }

        public List<Settings> GetAlerts(IHelperService helperService)
        {
            using (var context = new CreditCardsContext(helperService))
            {
                // Only settings with at least one reminder enabled are returned, each with its
                // card.
                var list = context.Settings.Include(s => s.CreditCard).Where(s => s.IsAlertEnabled || s.IsSecondAlertEnabled).ToList();
                return list;
            }
        }

        /// <summary>
        /// Returns zero to two (key, time) pairs: setting.Id for the first reminder and setting.Id
        /// + SecondAlertId for the second.
        /// </summary>
        public List<KeyValuePair<int, DateTime>> GetAlertDates(Settings setting)
        {
            var alertDates = new List<KeyValuePair<int, DateTime>>();
            var date = DateTime.Now;

            // When the due day is today or already past, next month is used. Example: on Jan 31
            // with due day 31, AddMonths gives Feb 28 in a non-leap year.
            if (setting.CreditCard.PaymentExpiaryDay <= date.Day)
                date = date.AddMonths(1);

            // Every reminder fires at 09:00:00.
            var hour = 9;
            var min = 0;
            var sec = 0;

            if (setting.IsAlertEnabled)
            {
                // A due day beyond the month's length is clamped to its last day, e.g. due day 31
                // in February gives Feb 28 09:00.
                var paymentExpiaryDay = DateTime.DaysInMonth(date.Year, date.Month) < setting.CreditCard.PaymentExpiaryDay ?
                                        new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month), hour, min, sec) :
                                        new DateTime(date.Year, date.Month, setting.CreditCard.PaymentExpiaryDay, hour, min, sec);

                var paymentDate = paymentExpiaryDay.AddDays(-setting.AlertDays);
                // A reminder already in the past moves one month on. Example: on Jan 20 with due
                // day 22 and AlertDays 5, the reminder Jan 17 is past, so Feb 17 09:00 is
                // returned.
                if (paymentDate < DateTime.Now)
                    paymentDate = paymentDate.AddMonths(1);

                alertDates.Add(new KeyValuePair<int, DateTime>(setting.Id, paymentDate));
            }

            if (setting.IsSecondAlertEnabled)
            {
                // Same due date as above, offset by SecondAlertDays instead.
                var paymentExpiaryDay = DateTime.DaysInMonth(date.Year, date.Month) < setting.CreditCard.PaymentExpiaryDay ?
                        new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month), hour, min, sec) :
                        new DateTime(date.Year, date.Month, setting.CreditCard.PaymentExpiaryDay, hour, min, sec);

                var paymentDate = paymentExpiaryDay.AddDays(-setting.SecondAlertDays);
                if (paymentDate < DateTime.Now)
                    paymentDate = paymentDate.AddMonths(1);

                alertDates.Add(new KeyValuePair<int, DateTime>(setting.Id + SecondAlertId, paymentDate));
            }

            return alertDates;
        }

        public string GetAlertBody(Settings alert)
        {
            var body = $"{alert.CreditCard.Description} payment due date is on {alert.CreditCard.PaymentExpiaryDay}th";
            return body;
        }

        public async Task DeleteTransactionsAsync(CreditCard model, List<Transaction> transactions)
        {
            using (var context = new CreditCardsContext())
            {
                context.CreditCards.Attach(model);
                // Attach adds the card and its collected transactions as unchanged; removing them
                // from model.Transactions keeps the caller's card in step, and RemoveRange marks
                // them for deletion.
                transactions.ForEach(tr => { model.Transactions.Remove(tr); });

                context.Transactions.RemoveRange(transactions);
                await context.SaveChangesAsync();
            }
        }

        public async Task<List<Transaction>> GetTransactionsAsync(DateTime fromDate, DateTime toDate)
        {
            using (var context = new CreditCardsContext())
            {
                // MinValue together with MaxValue means no date filter; otherwise both bounds are
                // inclusive.
                if (fromDate == DateTime.MinValue && toDate == DateTime.MaxValue)
                {
                    var model = await context.Transactions.Include(p => p.CreditCard).AsNoTracking().ToListAsync();
                    return model;
                }


                var transactionsSearch = await context.Transactions.Include(p => p.CreditCard).Where(tr =>
                        tr.Date >= fromDate &&
                        tr.Date <= toDate)
                    .AsNoTracking()
                    .ToListAsync();
                return transactionsSearch;
            }
        }

        public async Task RemoveCreditCardAsync(CreditCard model)
        {
            using (var context = new CreditCardsContext())
            {
                // RemoveRange attaches the detached card and marks it deleted; what happens to its
                // transactions and settings depends on the model's delete configuration.
                context.CreditCards.RemoveRange(new[] { model });
                await context.SaveChangesAsync();
            }
        }

        public List<KeyValuePair<ExpenseType, string>> GetExpenseTypes()
        {
            // A new list on each call, in display order with Other first.
            var expenseTypes = new List<KeyValuePair<ExpenseType, string>>
            {
                new KeyValuePair<ExpenseType, string>(ExpenseType.Other, "Other"),
                new KeyValuePair<ExpenseType, string>(ExpenseType.Clothing, "Clothing"),
                new KeyValuePair<ExpenseType, string>(ExpenseType.Food, "Food"),
                new KeyValuePair<ExpenseType, string>(ExpenseType.Entertainment, "Entertainment"),
                new KeyValuePair<ExpenseType, string>(ExpenseType.Transport, "Transport"),
                new KeyValuePair<ExpenseType, string>(ExpenseType.Travel, "Travel"),
                new KeyValuePair<ExpenseType, string>(ExpenseType.Utilities, "Utilities"),
                new KeyValuePair<ExpenseType, string>(ExpenseType.Healthcare, "Healthcare"),
                new KeyValuePair<ExpenseType, string>(ExpenseType.Education, "Education"),
                new KeyValuePair<ExpenseType, string>(ExpenseType.Loan, "Loan"),
            };

            return expenseTypes;
        }
    }
}
