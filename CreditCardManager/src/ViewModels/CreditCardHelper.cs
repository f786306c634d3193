/*
 * Holds the editing state for one credit card transaction, plus a list type that groups such view
 * models under a date heading. The view model is built from an existing Transaction, or is seeded
 * with defaults when given null, and Init can later rebind it to another transaction and card.
 * Bound properties raise change notifications. SaveCommand validates, copies the edited text and
 * selections onto the model and passes it to the card service. DeleteAsync removes the model
 * through the same service, and Copy makes a second editor over the same model and card.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using CreditCardManager.Database.Models;
using CreditCardManager.Infrastructure;
using CreditCardManager.Interfaces;
using Xamarin.Forms;

namespace CreditCardManager.ViewModels
{
    /// <summary>
    /// A list of transaction view models belonging to one date, with that date kept both as a value
    /// and as display text.
    /// </summary>
    public class TransactionGrouping : List<CreditCardTransactionViewModel>
    {
        public TransactionGrouping(IEnumerable<CreditCardTransactionViewModel> collection, DateTime date) :
            base(collection)
        {
            Date = date;
            // Day and month are padded to two digits, and the dots are escaped so they appear as
            // literal characters.
            Heading = date.ToString(@"dd\.MM\.yyyy");
        }

        public string Heading { get; set; }

        public DateTime Date { get; set; }
    }

    public class CreditCardTransactionViewModel : BaseViewModel
    {
        #region <Private members>

        private DateTime date;
        private string amount;
        private string description;
        private KeyValuePair<TransactionType, string> selectedTransactionType;
        private KeyValuePair<ExpenseType, string> selectedExpenseType;
        private Command saveCommand;
        private CreditCard creditCard;
        private List<CreditCard> creditCards;
        private readonly ICreditCardService creditCardService;

        #endregion

        #region <Initializer>

        /// <summary>
        /// The transaction may be null for a new entry. Expense types and the card list are loaded
        /// from the service once here, and CreditCards and Init reuse that snapshot.
        /// </summary>
        public CreditCardTransactionViewModel(Transaction transaction, CreditCard creditCard,
            ICreditCardService creditCardService)
        {
            this.creditCard = creditCard;
            this.creditCardService = creditCardService;

            Model = transaction;
            // Only these two types are offered, so InitTransaction's First throws if a stored
            // TransactionType integer matches neither.
            TransactionTypes = new List<KeyValuePair<TransactionType, string>>
            {
                new KeyValuePair<TransactionType, string>(TransactionType.Income, "Income"),
                new KeyValuePair<TransactionType, string>(TransactionType.Expense, "Expense")
            };

            // InitNew needs this list to contain ExpenseType.Other, otherwise its First call
            // throws.
            ExpenseTypes = creditCardService.GetExpenseTypes();
            
            creditCards = creditCardService.GetSimpleCreditCards();

            if (transaction != null)
            {
                InitTransaction(transaction);
            }
            else
            {
                InitNew();
            }
        }

        #endregion

        #region <Public properties>

        public Transaction Model { get; private set; }

        public List<KeyValuePair<TransactionType, string>> TransactionTypes { get; set; }

        public KeyValuePair<TransactionType, string> SelectedTransactionType
        {
            get => selectedTransactionType;
            set
            {
                selectedTransactionType = value;
                OnPropertyChanged("SelectedTransactionType");
            }
        }

        public List<KeyValuePair<ExpenseType, string>> ExpenseTypes { get; set; }

        public KeyValuePair<ExpenseType, string> SelectedExpenseType
        {
            get => selectedExpenseType;
            set
            {
                selectedExpenseType = value;
                OnPropertyChanged("SelectedExpenseType");
            }
        }

        public CreditCard CreditCard
        {
            get => creditCard;
            set
            {
                creditCard = value;
                OnPropertyChanged("CreditCard");
            }
        }

        /// <summary>
        /// Builds a new collection sorted by Description on every read, so changes made to the
        /// returned collection are not kept.
        /// </summary>
        public ObservableCollection<CreditCard> CreditCards =>
            new ObservableCollection<CreditCard>(creditCards.OrderBy((cc) => cc.Description));

        /// <summary>
        /// Stays true until SaveTransaction creates a model.
        /// </summary>
        public bool IsNew => Model == null;

        public DateTime Date
        {
            get => date;
            set
            {
                date = value;
                OnPropertyChanged("Date");
            }
        }

        /// <summary>
        /// Kept as text so the entry field can hold partial or invalid input. The setter also
        /// notifies DecimalAmount because that value is derived from this text.
        /// </summary>
        public string Amount
        {
            get => amount;
            set
            {
                amount = value;
                OnPropertyChanged("Amount");
                OnPropertyChanged("DecimalAmount");
            }
        }

        public decimal DecimalAmount
        {
            get
            {
                var result = decimal.Zero;

                // Empty or unparsable text gives zero instead of throwing; for example "12" yields
                // 12 and "abc" yields 0.
                if(decimal.TryParse(amount, out result))
                    return result;
                else
                    return decimal.Zero;
            }
        }

        public string Description
        {
            get => description;
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// The expense category is checked first. Only a category outside the nine listed, such as
        /// Other, falls back to an arrow chosen by transaction type. The setter ignores writes from
        /// bindings.
        /// </summary>
        public string Icon
        {
            get
            {
                if (SelectedExpenseType.Key == ExpenseType.Education)
                    return "fa-book";
                else if (SelectedExpenseType.Key == ExpenseType.Entertainment)
                    return "fa-film";
                else if (SelectedExpenseType.Key == ExpenseType.Food)
                    return "fa-cutlery";
                else if (SelectedExpenseType.Key == ExpenseType.Clothing)
                    return "fa-male";
                else if (SelectedExpenseType.Key == ExpenseType.Healthcare)
                    return "fa-stethoscope";
                else if (SelectedExpenseType.Key == ExpenseType.Loan)
                    return "fa-university";
                else if (SelectedExpenseType.Key == ExpenseType.Transport)
                    return "fa-car";
                else if (SelectedExpenseType.Key == ExpenseType.Travel)
                    return "fa-plane";
                else if (SelectedExpenseType.Key == ExpenseType.Utilities)
                    return "fa-plug";

                if (SelectedTransactionType.Key == TransactionType.Expense)
                    return "fa-arrow-down";

                return "fa-arrow-up";
            }
            set
            {
            }
        }

        public Color IconColor
        {
            get
            {
                // Expenses get one colour and every other transaction type gets the other.
                if (SelectedTransactionType.Key == TransactionType.Expense)
                    return Color.FromHex("#EA385A");

                return Color.FromHex("#67E7E5");
            }
        }

        #endregion

        #region <Public commands>

        public Command SaveCommand
        {
            get
            {
                // Created on first read and cached; when run through the command,
                // SaveTransaction's true or false result is discarded.
                if (saveCommand == null)
                {
                    saveCommand = new Command(async () => await SaveTransaction());
                }

                return saveCommand;
            }
        }

        #endregion

        #region <Public medhods>

        /// <summary>
        /// Validation runs before any model is created, so a failed save leaves Model, and
        /// therefore IsNew, unchanged and returns false.
        /// </summary>
        internal async Task<bool> SaveTransaction()
        {
            bool result = await Validate();

            if (!result)
                return false;

            if (Model == null)
                Model = new Transaction();

            // An empty description is replaced with the expense type's display name, set through
            // the property so a bound view shows it too.
            if (string.IsNullOrEmpty(Description))
            {
                Description = SelectedExpenseType.Value;
            }

            // Validate has already confirmed that Amount parses, so Parse here works on the same
            // text.
            Model.Amount = decimal.Parse(Amount);
            Model.Date = Date;
            Model.Description = Description;
            Model.TransactionType = (int)SelectedTransactionType.Key;
            Model.ExpenseType = (int)SelectedExpenseType.Key;

            // Uses the creditCard field, which is what the CreditCard property and Init set.
            await creditCardService.AddOrUpdateTransactionAsync(creditCard, Model);

            return true;
        }

        public CreditCardTransactionViewModel Copy()
        {
            // The constructor first loads values from the shared Model, or defaults when it is
            // null. The initializer then overwrites them with this instance's current unsaved
            // values, so the copy reflects edits made here.
            return new CreditCardTransactionViewModel(Model, creditCard, creditCardService)
            {
                Amount = amount,
                Date = date,
                Description = Description,
                SelectedTransactionType = SelectedTransactionType,
                SelectedExpenseType = SelectedExpenseType
            };
        }

        public async Task DeleteAsync()
        {
            // An unsaved transaction has nothing stored to delete.
            if (IsNew)
                return;

            await creditCardService.DeleteTransactionsAsync(creditCard, new List<Transaction> { Model });
        }

        #endregion

        #region <Validations>

        /// <summary>
        /// Both checks run. If both fail, the card message wins because it is assigned later, and
        /// only one alert is shown.
        /// </summary>
        private async Task<bool> Validate()
        {
            string message = string.Empty;
            decimal amountValue;

            if (string.IsNullOrEmpty(Amount) || !decimal.TryParse(Amount, out amountValue))
            {
                message = "Amount should be valid numeral.";

            }

            if (CreditCard == null)
            {
                message = "Card field is required.";
            }

            if (!string.IsNullOrEmpty(message))
            {
                var dialogService = ServiceLocator.Current.GetInstance<IDialogManagerService>();

                await dialogService.DisplayAlertAsync("Warning", message, "OK");
                
                return false;
            }
            

            return true;
        }

        #endregion

        #region <Private methods>

        /// <summary>
        /// Rebinds an existing instance. An explicitly passed card wins. Otherwise the
        /// transaction's card is looked up by Id in the cached list, giving null if it is absent
        /// there. With no transaction and no card, CreditCard becomes null.
        /// </summary>
        public void Init(Transaction transaction, CreditCard selectedCreditCard)
        {
            Model = transaction;

            if (selectedCreditCard == null)
            {
                if (transaction != null && transaction.CreditCard != null)
                {
                    CreditCard = creditCards.FirstOrDefault((c) => (c.Id == transaction.CreditCard.Id));
                }
                else
                {
                    CreditCard = null;
                }
            }
            else
            {
                CreditCard = selectedCreditCard;
            }

            if (transaction != null)
            {
                InitTransaction(transaction);
            }
            else
            {
                InitNew();
            }
        }

        private void InitNew()
        {
            // New entries default to today, Expense, the Other category and empty text.
            Date = DateTime.Today;

            SelectedTransactionType =
                TransactionTypes.First((tr) => tr.Key == TransactionType.Expense);

            SelectedExpenseType =
                ExpenseTypes.First((e) => e.Key == ExpenseType.Other);

            Amount = string.Empty;
            Description = string.Empty;

        }

        private void InitTransaction(Transaction transaction)
        {
            Description = transaction.Description;
            // Formats with the current culture, matching the culture TryParse and Parse use when
            // the text is read back.
            Amount = transaction.Amount.ToString();
            Date = transaction.Date;

            // First throws if the stored integer matches no offered key; the same applies to the
            // expense type below.
            SelectedTransactionType =
                TransactionTypes.First((tr) => (int)tr.Key == transaction.TransactionType);

            SelectedExpenseType =
                ExpenseTypes.First((e) => (int)e.Key == transaction.ExpenseType);

        }

        #endregion
    }
}
