/*
 * Keeps a list of credit card transactions, either one card's own transactions or every card's
 * transactions in a date range (by default the last month), and builds a date-grouped list, a bar
 * chart of totals by expense type and a coloured legend from it. One shared
 * CreditCardTransactionViewModel is the form for every add and edit: the save commands copy it
 * when the entry is new, save it, merge it into the list and then blank it again. The instance
 * registers itself as the card reader callback. OnAccountRecieved drops scanned records that are
 * already stored and walks through the rest on one edit page, waiting on an auto-reset handle that
 * save, Skip or back navigation releases. Saves and deletes set IsDirty and raise
 * TransactionsChanged; UpdateViewCommand reloads only when IsDirty is set, and ExportCommand
 * writes the list as CSV once the export purchase is unlocked.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CreditCardManager.Converters;
using CreditCardManager.Database.Models;
using CreditCardManager.Infrastructure;
using CreditCardManager.Interfaces;
using CreditCardManager.Views;
using FormsPlugin.Iconize;
using Microcharts;
using Plugin.Fingerprint;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Extensions;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Unity;
using Xamarin.Forms;
using ICreditCardService = CreditCardManager.Interfaces.ICreditCardService;

namespace CreditCardManager.ViewModels
{
    /// <summary>
    /// Implementing the reader callback lets ScanWithNFCCommand pass this instance to the reader,
    /// which then reports a read card through OnAccountRecieved.
    /// </summary>
    public class CreditCardTransactionsViewModel : BaseViewModel, CreditCardReader.Interfaces.ICreditCardCallback
    {
        /// <summary>
        /// Raised by TransactionsChangedHandler after a save or delete, with this view model as the
        /// argument.
        /// </summary>
        public delegate void TransactionsChangedDelegate(CreditCardTransactionsViewModel viewModel);
        public event TransactionsChangedDelegate TransactionsChanged;

        /// <summary>
        /// The unsorted backing list. Transactions and TransactionsWithGrouping hand out sorted or
        /// grouped copies of it, so UI code must not edit those copies and expect this list to
        /// change.
        /// </summary>
        private ObservableCollection<CreditCardTransactionViewModel> transactions;
        /// <summary>
        /// The single form object for adding and editing. It is created lazily and then reset with
        /// Init instead of being replaced, so bindings to it stay valid.
        /// </summary>
        private CreditCardTransactionViewModel creditCardTransactionViewModel;
        private Chart chart;

        private DateTime fromDate;
        private DateTime toDate;

        private Command saveTransactionCommand;
        private Command saveTransactionAndReturnCommand;
        private Command deleteItemCommand;
        private Command editItemCommand;
        private Command editTransactionCommand;
        private Command addTransactionCommand;
        private Command chooseDatesCommand;
        private Command updateViewCommand;
        private Command exportCommand;
        private Command scanWithNFCCommand;
        private Command skipTransactionCommand;

        /// <summary>
        /// Legend names in the same order as the chart bars. InitChart fills it, ExpenseTypeList
        /// shows the first five and ExpenseTypeSecondList shows the rest.
        /// </summary>
        public ObservableCollection<string> expenseTypeList = new ObservableCollection<string>();
        private readonly ExpenseToColorConverter converter = new ExpenseToColorConverter();

        /// <summary>
        /// One flag serves both the NFC import and the purchase step of the export. While either of
        /// them runs, a new card read or a second export returns at once.
        /// </summary>
        private bool isProcessing;
        private readonly CreditCardViewModel creditCardViewModel;
        private readonly ICreditCardService creditCardService;

        /// <summary>
        /// Each record of an NFC import gets a new auto-reset handle here, and the import loop
        /// waits on it. Save-and-return, Skip and the Popped handler each release it.
        /// </summary>
        private EventWaitHandle waitHandle;
        /// <summary>
        /// Set by the Popped handler when the user goes back during an import, so the loop stops
        /// and does not pop the page a second time.
        /// </summary>
        private bool cancel;
        /// <summary>
        /// While this is true, SaveTransactionAndReturnCommand signals the wait handle instead of
        /// leaving the edit page.
        /// </summary>
        private bool nfcMode;

        /// <summary>
        /// Single-card constructor. It wraps the card model's transactions at once, but it does not
        /// build the chart, so Chart stays null until RefreshChart runs.
        /// </summary>
        public CreditCardTransactionsViewModel(ICreditCardService creditCardService, CreditCardViewModel creditCardViewModel)
        {
            this.creditCardService = creditCardService;
            this.creditCardViewModel = creditCardViewModel;

            transactions = new ObservableCollection<CreditCardTransactionViewModel>(creditCardViewModel.Model.Transactions.Select(tr =>
                new CreditCardTransactionViewModel(tr, creditCardViewModel.Model, creditCardService)));

            // Puts this instance into the Unity container as the ICreditCardCallback, so code that
            // resolves the callback from the container reaches this view model.
            CommonServiceLocator.ServiceLocator.Current.GetInstance<Unity.IUnityContainer>().RegisterInstance(typeof(CreditCardReader.Interfaces.ICreditCardCallback), this);
        }

        /// <summary>
        /// Builds one bar per expense type, used types first in descending order of total, then
        /// every unused type with a zero bar. For example, Food 10 and Food 5.5 plus Fuel 20 give
        /// Fuel 20.00, Food 15.50, then zero bars for the rest. The legend list is filled in the
        /// same order.
        /// </summary>
        private void InitChart()
        {
            List<Microcharts.Entry> list = new List<Microcharts.Entry>();

            var expenseTypes = creditCardService.GetExpenseTypes();

            // The transactions are grouped by the expense type Key, and each group keeps its first
            // item's type pair. The query is deferred, so the foreach, the Except and the Count()
            // below each run it again over the current list.
            var expenseTypeGrouping = transactions
                .GroupBy(tr => tr.SelectedExpenseType.Key)
                .Select(tr => new
                {
                    SelectedExpenseType = tr.First().SelectedExpenseType,
                    Sum = tr.Sum(t => t.Model.Amount)
                });

            // Except uses the elements' default equality, so a type is left out here only when it
            // equals a grouped SelectedExpenseType exactly. Sum is the int 0, so the label below
            // reads "0.00".
            var noExpenseTypes = expenseTypes
                .Except(expenseTypeGrouping.Select(gr => gr.SelectedExpenseType))
                .Select(z => new { SelectedExpenseType = z, Sum = 0 });

            expenseTypeList.Clear();
            foreach (var tri in expenseTypeGrouping.OrderByDescending(tr => tr.Sum))
            {
                // The converter maps an expense type name to its colour, and the cast expects it
                // to return a Xamarin.Forms Color. The same colour is used again in the legend
                // spans.
                var color = (Xamarin.Forms.Color)converter.Convert(tri.SelectedExpenseType.Value, null, null, null);
                // The decimal total becomes a float bar height. The label keeps two decimals, so
                // 15.5 shows as "15.50" in the current culture's format.
                list.Add(new Microcharts.Entry((float)tri.Sum)
                { 
                    Color = color.ToSKColor(), 
                    ValueLabel = tri.Sum.ToString("F2"),
                    TextColor = SKColors.White
                });

                expenseTypeList.Add(tri.SelectedExpenseType.Value);
            }

            // Appending the unused types keeps every expense type visible in both the chart and
            // the legend, even when its total is zero.
            foreach (var noexp in noExpenseTypes)
            {
                var color = (Xamarin.Forms.Color)converter.Convert(noexp.SelectedExpenseType.Value, null, null, null);
                list.Add(new Microcharts.Entry((float)noexp.Sum)
                {
                    Color = color.ToSKColor(),
                    ValueLabel = noexp.Sum.ToString("F2"),
                    TextColor = SKColors.White
                });

                expenseTypeList.Add(noexp.SelectedExpenseType.Value);
            }

            // With no transactions at all, every bar would be a zero bar. Both lists are cleared
            // so the chart and the legend come out empty.
            if (expenseTypeGrouping.Count() == 0)
            {
                list.Clear();
                expenseTypeList.Clear();
            }

            // Setting the property instead of the field raises the Chart change for the bound
            // view.
            Chart = new Microcharts.BarChart()
            {
                Entries = list,
                BackgroundColor = SKColors.Transparent,
            };

            // Both legend properties are computed on each read, so raising them here makes the
            // view read the refilled list.
            OnPropertyChanged(nameof(ExpenseTypeList));
            OnPropertyChanged(nameof(ExpenseTypeSecondList));
        }
        /// <summary>
        /// All-cards constructor. The load runs asynchronously, and until it finishes transactions
        /// is null, which TransactionsWithGrouping handles by returning null.
        /// </summary>
        public CreditCardTransactionsViewModel(ICreditCardService creditCardService)
        {
            this.creditCardService = creditCardService;

            FromDate = DateTime.Now.AddMonths(-1);
            ToDate = DateTime.Now;

            creditCardService.GetTransactionsAsync(FromDate, ToDate)
                .ContinueWith(result =>
                {
                    // The continuation may run off the UI thread, so the list is replaced and the
                    // chart rebuilt on the main thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // There is no card view model here, so each transaction is wrapped with
                        // its own CreditCard.
                        transactions = new ObservableCollection<CreditCardTransactionViewModel>(result.Result.Select(tr =>
                            new CreditCardTransactionViewModel(tr, tr.CreditCard, creditCardService)));

                        InitChart();
                        OnPropertyChanged(nameof(TransactionsWithGrouping));
                    });
                });

            CommonServiceLocator.ServiceLocator.Current.GetInstance<Unity.IUnityContainer>().RegisterInstance(typeof(CreditCardReader.Interfaces.ICreditCardCallback), this);
        }

        /// <summary>
        /// Queries the service by FromDate and ToDate only, replaces the whole list with what it
        /// returns, rebuilds the chart and raises the grouped list. Delete, the date popup and
        /// UpdateViewCommand all reload through this method.
        /// </summary>
        public async Task RefreshChart()
        {
            var result = await creditCardService.GetTransactionsAsync(FromDate, ToDate);
            Device.BeginInvokeOnMainThread(() =>
            {
                transactions = new ObservableCollection<CreditCardTransactionViewModel>(result.Select(tr =>
                            new CreditCardTransactionViewModel(tr, tr.CreditCard, creditCardService)));
                InitChart();
                OnPropertyChanged(nameof(TransactionsWithGrouping));
            });
        }

        /// <summary>
        /// Returns a new collection on every read, newest first. The save commands look up existing
        /// rows through it, and the rows are the same objects as in the backing list.
        /// </summary>
        public ObservableCollection<CreditCardTransactionViewModel> Transactions
        {
            get
            {
                return new ObservableCollection<CreditCardTransactionViewModel>(transactions.OrderByDescending(tr => tr.Date));
            }
        }

        /// <summary>
        /// Groups the transactions by calendar day. For example, 3 May 09:00 and 3 May 18:00 fall
        /// into one group with 18:00 listed first, and the groups run newest day first.
        /// </summary>
        public ObservableCollection<TransactionGrouping> TransactionsWithGrouping
        {
            get
            {
                if (transactions == null)
                {
                    return null;
                }

                return new ObservableCollection<TransactionGrouping>(transactions
                    .GroupBy(tr => new DateTime(tr.Date.Year, tr.Date.Month, tr.Date.Day))
                    .Select(tr => new TransactionGrouping(tr.OrderByDescending(tr1=>tr1.Date), tr.Key))
                    .OrderByDescending(tr => tr.Date));
            }
        }

        /// <summary>
        /// Created on first use with the card view model's card model, or with null when there is
        /// no card view model, as in the all-cards constructor.
        /// </summary>
        public CreditCardTransactionViewModel CreditCardTransactionViewModel
        {
            get
            {
                if (creditCardTransactionViewModel == null)
                {
                    creditCardTransactionViewModel = new CreditCardTransactionViewModel(null, creditCardViewModel == null ? null : creditCardViewModel.Model, creditCardService);
                }

                return creditCardTransactionViewModel;
            }
        }

        public DateTime FromDate
        {
            get
            {
                return fromDate;
            }
            set
            {
                fromDate = value;
                OnPropertyChanged(nameof(FromDate));
            }
        }

        public DateTime ToDate
        {
            get
            {
                return toDate;
            }
            set
            {
                toDate = value;
                OnPropertyChanged(nameof(ToDate));
            }
        }

        public Chart Chart
        {
            get
            {
                return chart;
            }
            set
            {
                chart = value;
                OnPropertyChanged(nameof(Chart));
            }
        }

        /// <summary>
        /// Builds the legend from at most five names. Each name becomes a coloured span followed by
        /// a newline and a 5-point newline that acts as a spacer. The font is named by family on
        /// iOS and by asset file on other platforms.
        /// </summary>
        public FormattedString ExpenseTypeList
        {
            get
            {
                var res = new FormattedString();
                foreach (var expenseType in expenseTypeList.Take(5))
                {
                    var cv = (Xamarin.Forms.Color)converter.Convert(expenseType, null, null, null);
                    res.Spans.Add(new Span()
                    {
                        Text = expenseType,
                        TextColor = cv,
                        FontFamily = Device.RuntimePlatform == Device.iOS ? "Domine-Regular" : "Domine-Regular.ttf#Domine-Regular",
                        FontSize = Device.RuntimePlatform == Device.iOS ? 12 : Device.GetNamedSize(NamedSize.Default, typeof(Label))
                    });

                    res.Spans.Add(new Span()
                    {
                        Text = Environment.NewLine,
                    });

                    res.Spans.Add(new Span() { Text = Environment.NewLine, FontSize = 5 });
                }

                if (res.Spans.Count > 0)
                {
                    // Only the last spacer is removed, so the text still ends with a normal
                    // newline after the final name.
                    res.Spans.RemoveAt(res.Spans.Count - 1);
                }

                return res;
            }
        }

        public FormattedString ExpenseTypeSecondList
        {
            get
            {
                // With five names or fewer, the first list shows them all and this one stays
                // empty. A sixth name is the first one that appears here.
                if (expenseTypeList.Count < 6)
                {
                    return new FormattedString();
                }

                var res = new FormattedString();
                foreach (var expenseType in expenseTypeList.Skip(5))
                {
                    var cv = (Xamarin.Forms.Color)converter.Convert(expenseType, null, null, null);
                    res.Spans.Add(new Span()
                    {
                        Text = expenseType,
                        TextColor = cv,
                        FontFamily = Device.RuntimePlatform == Device.iOS ? "Domine-Regular" : "Domine-Regular.ttf#Domine-Regular",
                        FontSize = Device.RuntimePlatform == Device.iOS ? 12 : Device.GetNamedSize(NamedSize.Default, typeof(Label))
                    });

                    res.Spans.Add(new Span()
                    {
                        Text = Environment.NewLine,
                    });

                    res.Spans.Add(new Span() { Text = Environment.NewLine, FontSize = 5 });
                }

                if (res.Spans.Count > 0)
                {
                    res.Spans.RemoveAt(res.Spans.Count - 1);
                }

                return res;
            }
        }

        /// <summary>
        /// Saves the form and keeps the edit page open. A new entry is saved from a Copy, so the
        /// copy goes into the list while the shared form is blanked for the next entry. An existing
        /// entry is saved in place and then copied into its list row.
        /// </summary>
        public Command SaveTransactionCommand
        {
            get
            {
                if (saveTransactionCommand == null)
                {
                    saveTransactionCommand = new Command(async () =>
                    {
                        CreditCardTransactionViewModel transaction = CreditCardTransactionViewModel;

                        // A row only counts as existing when the form is not new and a listed row
                        // has the same Model.Id. A form that is not new but has no matching row is
                        // handled like a new one.
                        var existingTransaction = transaction.IsNew ? null : Transactions.FirstOrDefault(tr => tr.Model.Id == transaction.Model.Id);
                        bool isNew = existingTransaction == null;

                        if (isNew)
                        {
                            transaction = CreditCardTransactionViewModel.Copy();
                        }

                        // If the save reports failure, nothing is changed, so the user can correct
                        // the form and try again.
                        if (!await transaction.SaveTransaction())
                        {
                            return;
                        }

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (!isNew)
                            {
                                // The matching row is refreshed from the form's model before the
                                // form itself is reset on the next step, which would otherwise
                                // lose the edited values.
                                existingTransaction.Init(CreditCardTransactionViewModel.Model,
                                    creditCardViewModel == null ? null : creditCardViewModel.Model);
                            }

                            CreditCardTransactionViewModel.Init(null, creditCardViewModel == null ? null : creditCardViewModel.Model);
                            OnPropertyChanged(nameof(CreditCardTransactionViewModel));

                            if (isNew)
                            {
                                transactions.Add(transaction);
                            }

                            // This raises Transactions, while the return variant raises
                            // TransactionsWithGrouping. Each refreshes the view that is bound to
                            // the property it raises.
                            OnPropertyChanged(nameof(Transactions));
                        });

                        // This runs outside the dispatched block, so listeners can hear about the
                        // change before the list has been updated on the UI thread.
                        TransactionsChangedHandler();
                    });
                }

                return saveTransactionCommand;
            }
        }

        /// <summary>
        /// Blanks the form and pushes the edit page with this view model as its binding context, so
        /// the page binds to the shared form and to the save commands here.
        /// </summary>
        public Command AddTransactionCommand
        {
            get
            {
                if (addTransactionCommand == null)
                {
                    addTransactionCommand = new Command(() =>
                    {
                        CreditCardTransactionViewModel.Init(null, creditCardViewModel == null ? null : creditCardViewModel.Model);

                        EditTransactionView view = new EditTransactionView();
                        view.BindingContext = this;
                        CommonServiceLocator.ServiceLocator.Current.GetInstance<INavigation>().PushAsync(view);
                    });
                }

                return addTransactionCommand;
            }
        }

        public Command DeleteItemCommand
        {
            get
            {
                if (deleteItemCommand == null)
                {
                    // Asks for confirmation, deletes through the row's own view model, removes the
                    // row locally and then reloads from the service, which replaces the list
                    // again.
                    deleteItemCommand = new Command<CreditCardTransactionViewModel>(async (viewModel) =>
                    {
                        var dialogService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IDialogManagerService>();

                        if (!await dialogService.DisplayAlertAsync("Warning", "Are you sure you want to remove this item?", "OK", "Cancel"))
                        {
                            return;
                        }

                        await viewModel.DeleteAsync();

                        // Removing the row first updates the list at once, before RefreshChart
                        // finishes its query.
                        transactions.Remove(viewModel);
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            OnPropertyChanged(nameof(Transactions));
                        });

                        await RefreshChart();

                        TransactionsChangedHandler();
                    });
                }

                return deleteItemCommand;
            }
        }

        public Command EditItemCommand
        {
            get
            {
                if (editItemCommand == null)
                {
                    // Loads the chosen row into the shared form without navigating anywhere, for a
                    // form that is already on screen.
                    editItemCommand = new Command<CreditCardTransactionViewModel>((viewModel) =>
                    {
                        CreditCardTransactionViewModel.Init(viewModel.Model,
                            creditCardViewModel == null ? null : creditCardViewModel.Model);
                        OnPropertyChanged(nameof(CreditCardTransactionViewModel));
                    });
                }

                return editItemCommand;
            }
        }

        public Command EditTransactionCommand
        {
            get
            {
                if (editTransactionCommand == null)
                {
                    editTransactionCommand = new Command<ItemTappedEventArgs>((obj) =>
                    {
                        // The tapped item is cast with as, so a tap on anything other than a
                        // transaction row leaves viewModel null.
                        var viewModel = obj.Item as CreditCardTransactionViewModel;

                        CreditCardTransactionViewModel.Init(viewModel.Model, 
                            creditCardViewModel == null ? null : creditCardViewModel.Model);

                        EditTransactionView view = new EditTransactionView();
                        view.BindingContext = this;
                        CommonServiceLocator.ServiceLocator.Current.GetInstance<INavigation>().PushAsync(view);
                    });
                }

                return editTransactionCommand;
            }
        }

        public Command SaveTransactionAndReturnCommand
        {
            get
            {
                if (saveTransactionAndReturnCommand == null)
                {
                    // Works like SaveTransactionCommand and then leaves the page. In NFC mode it
                    // signals the wait handle instead, so the import loop loads the next record
                    // into the same page.
                    saveTransactionAndReturnCommand = new Command(async () =>
                    {
                        CreditCardTransactionViewModel transaction = CreditCardTransactionViewModel;

                        var existingTransaction = transaction.IsNew ? null : Transactions.FirstOrDefault(tr=>tr.Model.Id == transaction.Model.Id);
                        bool isNew = existingTransaction == null;

                        if (isNew)
                        {
                            transaction = CreditCardTransactionViewModel.Copy();
                        }

                        if (!await transaction.SaveTransaction())
                        {
                            return;
                        }

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (!isNew)
                            {
                                existingTransaction.Init(CreditCardTransactionViewModel.Model,
                                    creditCardViewModel == null ? null : creditCardViewModel.Model);
                            }

                            CreditCardTransactionViewModel.Init(null, creditCardViewModel == null ? null : creditCardViewModel.Model);
                            OnPropertyChanged(nameof(CreditCardTransactionViewModel));

                            if (isNew)
                            {
                                transactions.Add(transaction);
                            }

                            OnPropertyChanged(nameof(TransactionsWithGrouping));
                        });

                        TransactionsChangedHandler();

                        // Outside an import this pops the edit page. During an import the loop
                        // pops the page itself once it ends.
                        if (!nfcMode)
                        {
                            await CommonServiceLocator.ServiceLocator.Current.GetInstance<INavigation>().PopAsync();
                        }
                        else
                        {
                            waitHandle?.Set();
                        }
                    });
                }

                return saveTransactionAndReturnCommand;
            }
        }

        /// <summary>
        /// Set when a scan starts and cleared once a card is read. OnAccountRecieved ignores any
        /// call that arrives while this is false.
        /// </summary>
        public bool IsActive { get; set; }

        public Command ScanWithNFCCommand
        {
            get
            {
                if (scanWithNFCCommand == null)
                {
                    scanWithNFCCommand = new Command(() =>
                    {
                        IsActive = true;
                        // The reader gets only a weak reference to this view model, so a scan in
                        // progress does not keep it alive.
                        CommonServiceLocator.ServiceLocator.Current.GetInstance<CreditCardReader.Interfaces.ICardReader>()
                            .BeginScan(new WeakReference<CreditCardReader.Interfaces.ICreditCardCallback>(this));
                    });
                }

                return scanWithNFCCommand;
            }
        }

        public Command SkipTransactionCommand
        {
            get
            {
                if (skipTransactionCommand == null)
                {
                    skipTransactionCommand = new Command(() =>
                    {
                        // Releases the import loop without saving, so the current record is
                        // skipped and the next one is loaded.
                        waitHandle?.Set();
                    });
                }

                return skipTransactionCommand;
            }
        }

        /// <summary>
        /// Handles a card read. It ignores the call when another job holds isProcessing or no scan
        /// is active, stops the reader, drops the records that are already stored and then steps
        /// through the rest one at a time on a single edit page. isProcessing is cleared on every
        /// path that gets past the first check, whether or not any records remain.
        /// </summary>
        public async void OnAccountRecieved(string ccNumber, string name, string expDate, string iban, string desc, List<CreditCardReader.Droid.Services.TransactionLogRecord> originalRecords)
        {
            if (isProcessing || !IsActive)
            {
                return;
            }

            isProcessing = true;

            if (!string.IsNullOrEmpty(ccNumber))
            {
                // Strips newlines and pipes, then keeps the last four characters. For example,
                // "123456789012|3456" becomes "1234567890123456" and then "3456". The card is
                // later chosen where CardNumber equals this value.
                ccNumber = ccNumber.Replace("\n", "");
                ccNumber = ccNumber.Replace("|", "");
            }

            if (!string.IsNullOrEmpty(ccNumber) && ccNumber.Length > 4)
            {
                ccNumber = ccNumber.Substring(ccNumber.Length - 4);
            }

            IsActive = false;
            // Scanning ends here, before the first await, so any further reads during the import
            // are not taken.
            CommonServiceLocator.ServiceLocator.Current.GetInstance<CreditCardReader.Interfaces.ICardReader>().EndScan();

            if (originalRecords != null && originalRecords.Count > 0)
            {
                var records = new List<CreditCardReader.Droid.Services.TransactionLogRecord>();
                // Loads the stored transactions between the earliest and the latest record date as
                // candidates for duplicate matching.
                var existantTransactions = await creditCardService.GetTransactionsAsync(
                    originalRecords.Min(r => r.Date),
                    originalRecords.Max(r => r.Date));

                foreach (var record in originalRecords)
                {
                    // A record counts as already stored when some transaction has the same amount
                    // after the double-to-decimal cast and exactly the same Date. For example,
                    // 12.50 at the same time is dropped, while 12.50 a minute later is kept.
                    if (!existantTransactions.Any(t => t.Amount == (decimal)record.Amount && t.Date == record.Date))
                    {
                        records.Add(record);
                    }
                }

                // The loop runs on the UI thread but waits for each handle inside Task.Run, so the
                // UI stays responsive while the user edits a record.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    cancel = false;
                    nfcMode = true;

                    EditTransactionView view = new EditTransactionView();
                    view.ToolbarItems.Add(new ToolbarItem() { Text = "Skip", Command = SkipTransactionCommand });

                    view.BindingContext = this;
                    // The page is pushed even when no records are left. In that case the loop does
                    // nothing and the page is popped again straight away.
                    await CommonServiceLocator.ServiceLocator.Current.GetInstance<INavigation>().PushAsync(view, false);

                    int i = 1;
                    foreach (var record in records)
                    {
                        // Each record gets a new unsignalled auto-reset handle, and the previous
                        // one is disposed first.
                        waitHandle?.Dispose();
                        waitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);

                        // Init with a null card clears the form. The card is then picked by its
                        // last four digits, or left null when no card matches.
                        CreditCardTransactionViewModel.Init(null, null);
                        CreditCardTransactionViewModel.Amount = record.Amount.ToString();
                        CreditCardTransactionViewModel.Date = record.Date;
                        CreditCardTransactionViewModel.CreditCard = CreditCardTransactionViewModel
                        .CreditCards.FirstOrDefault(c => c.CardNumber == ccNumber);

                        // Shows progress in the title, for example "Adding 2 of 5" on the second
                        // of five records.
                        view.Title = $"Adding {i} of {records.Count}";

                        i++;

                        ((Application.Current.MainPage as MasterDetailPage).Detail as IconNavigationPage).Popped -= CreditCardTransactionsViewModel_Popped;
                        ((Application.Current.MainPage as MasterDetailPage).Detail as IconNavigationPage).Popped += CreditCardTransactionsViewModel_Popped;

                        // Waits until save-and-return, Skip or back navigation signals the handle.
                        await System.Threading.Tasks.Task.Run(() => waitHandle.WaitOne());

                        // Set by the Popped handler after back navigation, so the remaining
                        // records are abandoned.
                        if(cancel)
                        {
                            break;
                        }
                    }

                    // Clears the import state and detaches the Popped handler, so later back
                    // navigation does not touch the handle or the cancel flag.
                    nfcMode = false;
                    isProcessing = false;
                    ((Application.Current.MainPage as MasterDetailPage).Detail as IconNavigationPage).Popped -= CreditCardTransactionsViewModel_Popped;

                    // After Back the edit page is already gone.
                    if (!cancel)
                    {
                        await CommonServiceLocator.ServiceLocator.Current.GetInstance<INavigation>().PopAsync();
                    }
                });
            }
            else
            {
                // With no records there is nothing to import, so the flag is released at once.
                isProcessing = false;
            }
        }

        /// <summary>
        /// Subscribed to the detail navigation page during an import. Any pop on it sets cancel and
        /// releases the wait, which ends the loop.
        /// </summary>
        private void CreditCardTransactionsViewModel_Popped(object sender, NavigationEventArgs e)
        {
            cancel = true;
            waitHandle?.Set();
        }

        public Command ChooseDatesCommand
        {
            get
            {
                // A new command is built on every read of this property. It opens a popup whose
                // callback stores the chosen dates and then reloads through RefreshChart.
                chooseDatesCommand = new Command(async () =>
                {
                    var navigationService = CommonServiceLocator.ServiceLocator.Current.GetInstance<INavigation>();

                    var chooseDatesPopupViewModel = new ChooseDatesPopupViewModel(FromDate, ToDate,
                        async (fd, td) =>
                        {
                            FromDate = fd;
                            ToDate = td;

                            await RefreshChart();
                        },
                        navigationService);
                    var chooseDatesPopupView = new ChooseDatesPopupView
                    {
                        BindingContext = chooseDatesPopupViewModel
                    };

                    await navigationService.PushPopupAsync(chooseDatesPopupView);
                });

                return chooseDatesCommand;
            }
        }

        public Command UpdateViewCommand
        {
            get
            {
                if (updateViewCommand == null)
                {
                    // Runs only when a save or delete has set IsDirty. The flag is cleared before
                    // reloading, so a second trigger during the reload does nothing.
                    updateViewCommand = new Command<EventArgs>(async (EventArgs arg) =>
                    {
                        if (!IsDirty)
                        {
                            return;
                        }

                        IsDirty = false;
                        await RefreshChart();
                        OnPropertyChanged(nameof(TransactionsWithGrouping));
                    });
                }

                return updateViewCommand;
            }
        }

        public Command ExportCommand
        {
            get
            {
                if (exportCommand == null)
                {
                    // Exports the list as CSV. The purchase step is guarded by isProcessing, but
                    // the finally block releases that flag before the permission and file steps
                    // run.
                    exportCommand = new Command(async () =>
                    {
                        if (isProcessing) return;
                        
                        var dialogManagerService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IDialogManagerService>();
                        var settings = CommonServiceLocator.ServiceLocator.Current.GetInstance<ISettings>();

                        isProcessing = true;
                        // The product id passed to the purchase service to unlock export.
                        string id = "cmexport";
                        try
                        {
                            if (!settings.IsExportEnabled)
                            {
                                // Export is unlocked only on a successful purchase, and the
                                // setting is then saved so the purchase is not asked for again.
                                var result = await Services.PaymentService.MakePurchase(id, dialogManagerService);
                                if (result.Success)
                                {
                                    settings.IsExportEnabled = true;
                                    await settings.SaveSettings();
                                    if(result.ShowSuccessMessage)
                                    {
                                     
                                        Device.BeginInvokeOnMainThread(async () =>
                                        {
                                            await dialogManagerService.DisplayAlertAsync("Credit Card Manager", 
                                            "Thank you for your purchase!", "OK");
                                        });                                        
                                    }
                                }
                                else
                                {
                                    // This return still runs the finally block, so isProcessing is
                                    // cleared when the purchase fails.
                                    return;
                                }
                            }
                        }
                        finally
                        {
                            isProcessing = false;
                        }

                        if (Device.RuntimePlatform == Device.Android)
                        {
                            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
                            if (status != PermissionStatus.Granted)
                            {
                                // If the platform says a rationale should be shown, the user is
                                // only told to grant access and the export stops without asking
                                // for the permission.
                                if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Storage))
                                {
                                    await dialogManagerService.DisplayAlertAsync("Error", "Please grand access to storage", "OK");
                                    return;
                                }

                                var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Storage);

                                // The status is only replaced when the result contains the storage
                                // entry, so a missing entry counts as not granted in the check
                                // that follows.
                                if (results.ContainsKey(Permission.Storage))
                                {
                                    status = results[Permission.Storage];
                                }
                            }

                            if (status != PermissionStatus.Granted)
                            {
                                return;
                            }
                        }

                        var sb = new StringBuilder();
                        // Writes one line per transaction in backing-list order: card description,
                        // description, dd.MM.yyyy date, amount with two decimals, transaction type
                        // and expense type.
                        foreach (var tr in transactions)
                        {
                            // A field that contains a comma, a quote or a line break is wrapped in
                            // quotes with its inner quotes doubled, so Lunch, "team" becomes
                            // "Lunch, ""team""". A null field passes through unchanged and
                            // string.Join writes it as empty.
                            sb.Append(string.Join(",",
                            new string[]{
                            tr.CreditCard.Description,
                            tr.Description,
                            tr.Date.ToString(@"dd\.MM\.yyyy"),
                            tr.DecimalAmount.ToString("F2"),
                            tr.SelectedTransactionType.Value,
                            tr.SelectedExpenseType.Value
                            }.Select(value => value == null || value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"")
                            ));
                            sb.AppendLine();
                        }

                        try
                        {
                            // IsInitializing stays set while the file is saved, and the finally
                            // block clears it even if SaveFile throws.
                            IsInitializing = true;
                            var saveFileName = await CommonServiceLocator.ServiceLocator.Current.GetInstance<IHelperService>().SaveFile(sb.ToString(), "CreditCardTransactions.csv");
                            // An empty or null file name from SaveFile is taken to mean the export
                            // failed.
                            if (!string.IsNullOrEmpty(saveFileName))
                            {
                                if(Device.RuntimePlatform == Device.iOS)
                                {
                                    await dialogManagerService.DisplayAlertAsync("Export", $"Transactions are saved to: {saveFileName}. You could open it with Files app on your iPhone or with iTunes on your Mac/PC.", "OK");
                                }
                                else
                                {
                                    await dialogManagerService.DisplayAlertAsync("Export", $"Transactions are saved to: {saveFileName}.", "OK");
                                }
                            }
                            else
                            {
                                await dialogManagerService.DisplayAlertAsync("Error", "Export failed.", "OK");
                            }
                        }
                        finally
                        {
                            IsInitializing = false;
                        }
                    });
                }

                return exportCommand;
            }
        }

        /// <summary>
        /// Marks the view as dirty so UpdateViewCommand will reload, then notifies
        /// TransactionsChanged subscribers.
        /// </summary>
        private void TransactionsChangedHandler()
        {
            IsDirty = true;
            TransactionsChanged?.Invoke(this);
        }
    }
}
