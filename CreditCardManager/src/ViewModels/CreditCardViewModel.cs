/*
 * Backs the add/edit form for one credit card. It holds editable copies of a stored card's fields,
 * fills them from a camera or NFC scan, and on save writes them back through the card service and
 * reschedules monthly local notifications. A stored card is loaded through Init and InitBalances,
 * which derive the balance, due and current-due amounts from the card's transactions; a null model
 * gives a blank form with defaults. Each command is created the first time its getter runs. Edits
 * on the transactions page set IsDirty, and UpdateViewCommand recomputes balances only when that
 * flag is set. Save and delete both finish by rewriting the alerts JSON file from the service's
 * full alert list.
 */
using CommonServiceLocator;
using CreditCardManager.Database.Models;
using CreditCardManager.Infrastructure;
using CreditCardManager.Interfaces;
using CreditCardManager.Models;
using CreditCardManager.Views;
using CreditCardReader;
using CreditCardReader.Droid.Services;
using CreditCardReader.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Xamarin.Forms;

namespace CreditCardManager.ViewModels
{
    public class CreditCardViewModel : BaseViewModel, ICreditCardCallback
    {
        /// <summary>
        /// Raised after every save that reaches the end of the save command, for new and existing
        /// cards alike, just before the page is popped.
        /// </summary>
        public delegate void CreditCardAddedHandler(CreditCardViewModel viewModel);
        public event CreditCardAddedHandler CreditCardAdded;
        /// <summary>
        /// Expiry-year choices. The constructor replaces the initial empty list with the current
        /// year and the 19 years after it.
        /// </summary>
        public List<int> CardYearList { get; } = new List<int>();
        private int selectedDueMonth;
        private string description;
        private int selectedDueYear;
        private string holderName;
        private string number;
        private int selectedPaymentExpiaryDay;
        private int selectedTransactionsResetDay;
        /// <summary>
        /// Kept as the raw text the user typed. Validate checks that it parses as a decimal, and
        /// the save command parses it into Model.CardAmount.
        /// </summary>
        private string cardAmount;
        private CardTypeModel cardType;
        private ObservableCollection<CardTypeModel> cardTypes;
        private string emergencyPhoneNumber;
        private string memo;
        private int remindDueDay;
        private int secondRemindDueDay;
        private bool enableDueDayAlert;
        private bool enableSecondDueDayAlert;
        private Command scanWithCameraCommand;
        /// <summary>
        /// Set only by the camera command and cleared by the first scan message handled, so this
        /// instance ignores scan results it did not request.
        /// </summary>
        private bool isCameraScanning;
        private Command scanWithNFCCommand;
        private Command saveCommand;
        private Command addTransactionsCommand;
        private Command updateViewCommand;
        private readonly ICreditCardService creditCardService;
        /// <summary>
        /// The three amounts are computed by InitBalances from Model's transactions and are never
        /// written back to the model.
        /// </summary>
        private decimal cardBalance;
        private decimal dueAmount;
        private decimal currentDueAmount;
        private CardColorType cardColorType;
        private readonly ILocalNotificationService localNotificationService;
        private Command cardColorChangedCommand;

        public CreditCardViewModel(Database.Models.CreditCard model, ICreditCardService creditCardService, ILocalNotificationService localNotificationService)
        {
            this.creditCardService = creditCardService;
            this.localNotificationService = localNotificationService;
            // Yields 20 consecutive years starting at the current year; for example, a current
            // year of Y gives Y through Y+19.
            CardYearList = Enumerable.Range(DateTime.Now.Year, 20).ToList();

            if (model != null)
            {
                // Init must run first because InitBalances reads Model, which Init assigns.
                Init(model);
                InitBalances();
            }
            else
            {
                // Blank-form defaults. The reminder days are assigned twice, and the later
                // assignments win: the first reminder ends at 2 and the second at 1.
                RemindDueDay = 1;
                SecondRemindDueDay = 2;
                SelectedDueMonth = DateTime.Now.Month;
                SelectedDueYear = DateTime.Now.Year;
                cardBalance = 0;
                RemindDueDay = 2;
                SecondRemindDueDay = 1;
                // Picks entry 0 of the fixed list, the "Other" type, so a new card starts with a
                // non-null type.
                CardType = CardTypes.First();
                CardColorType = CardColorType.Blue;
            }

            // Registers this instance in the Unity container under ICreditCardCallback, so code
            // that resolves that interface from the container receives this view model.
            ServiceLocator.Current.GetInstance<IUnityContainer>().RegisterInstance<ICreditCardCallback>(this);
        }

        public Database.Models.CreditCard Model { get; private set; }

        /// <summary>
        /// Next payment date, computed by InitBalances from the payment day, the statement day and
        /// today. The save command does not store it.
        /// </summary>
        public DateTime PaymentExpiaryDay { get; set; }

        public decimal CardBalance
        {
            get
            {
                return cardBalance;
            }

            set
            {
                cardBalance = value;
                OnPropertyChanged("CardBalance");
            }
        }

        public decimal DueAmount
        {
            get
            {
                return dueAmount;
            }

            set
            {
                dueAmount = value;
                OnPropertyChanged("DueAmount");
            }
        }

        public decimal CurrentDueAmount
        {
            get
            {
                return currentDueAmount;
            }

            set
            {
                currentDueAmount = value;
                OnPropertyChanged("CurrentDueAmount");
            }
        }

        /// <summary>
        /// Fraction of the card limit taken by the current-due amount, as 1 / CardAmount ×
        /// |amount|. For example, a limit of 5000 and a current due of -1250 give 0.0002 × 1250 =
        /// 0.25. Model must be set, and a CardAmount of 0 makes the decimal division throw
        /// DivideByZeroException.
        /// </summary>
        public double CurrentDueAmountProgress
        {
            get
            {
                var amount = 1 / Model.CardAmount * Math.Abs(currentDueAmount);
                return (double)amount;
            }
        }

        /// <summary>
        /// Same ratio as CurrentDueAmountProgress, applied to the card balance. It has no setter,
        /// so UpdateViewCommand raises its change notice by hand.
        /// </summary>
        public double CardBalanceProgress
        {
            get
            {
                var amount = 1 / Model.CardAmount * Math.Abs(cardBalance);
                return (double)amount;
            }
        }

        /// <summary>
        /// Same ratio again, applied to the statement due amount.
        /// </summary>
        public double DueAmountProgress
        {
            get
            {
                var amount = 1 / Model.CardAmount * Math.Abs(dueAmount);
                return (double)amount;
            }
        }

        public CardTypeModel CardType
        {
            get
            {
                return cardType;
            }

            set
            {
                // A null selection is ignored and the previous type stays. This also covers Init
                // when a stored type number has no match in CardTypes.
                if (value == null)
                {
                    return;
                }

                cardType = value;
                OnPropertyChanged("CardType");
            }
        }

        /// <summary>
        /// Built once per instance in a fixed order. OnAccountRecieved picks entries by index 0 to
        /// 5, so reordering this list changes which type a scanned card gets.
        /// </summary>
        public ObservableCollection<CardTypeModel> CardTypes
        {
            get
            {
                if (cardTypes == null)
                {
                    cardTypes = new ObservableCollection<CardTypeModel>
                    {
                       new CardTypeModel(Infrastructure.CardType.Other, "Other")
                       {
                           Icon = "generic_icon.png"
                       },

                       new CardTypeModel(Infrastructure.CardType.Visa, "VISA")
                       {
                           Icon = "visa_icon.png"
                       },

                       new CardTypeModel(Infrastructure.CardType.Mastercard, "MasterCard")
                       {
                           Icon = "mastercard_icon.png"
                       },

                       new CardTypeModel(Infrastructure.CardType.Maestro, "Maestro")
                       {
                           Icon = "maestro_icon.png"
                       },

                       new CardTypeModel(Infrastructure.CardType.AmericanExpress, "American Express")
                       {
                           Icon = "americanexpress_icon.png"
                       },

                       new CardTypeModel(Infrastructure.CardType.Discover, "Discover")
                       {
                           Icon = "discover_icon.png"
                       }
                    };
                }

                return cardTypes;
            }
        }

        public int SelectedDueMonth
        {
            get
            {
                return selectedDueMonth;
            }

            set
            {
                selectedDueMonth = value;
                OnPropertyChanged("SelectedDueMonth");
            }
        }

        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }

        public int SelectedDueYear
        {
            get
            {
                return selectedDueYear;
            }

            set
            {
                selectedDueYear = value;
                OnPropertyChanged("SelectedDueYear");
            }
        }

        public Command ScanWithCameraCommand
        {
            get
            { 
                if (scanWithCameraCommand == null)
                {
                    // Marks this instance as the scan requester, then opens the camera entry page
                    // modally. The result arrives through the MessagingCenter subscriptions below.
                    scanWithCameraCommand = new Command(async () =>
                    {
                        isCameraScanning = true;
                        CreditCardEntryPage ccv = new CreditCardEntryPage(new CardIOConfig());
                        await ServiceLocator.Current.GetInstance<INavigation>().PushModalAsync(ccv);
                    });

                    // Both subscriptions are made inside the null check, so each instance
                    // subscribes once, the first time a binding reads this command.
                    MessagingCenter.Subscribe<Models.CreditCard>(this, "CreditCardScanSuccess",
                    async (sender) =>
                    {
                        // Every form's model listens; only the one whose camera button started the scan takes the result.
                        if (!isCameraScanning)
                        {
                            return;
                        }

                        // The flag is cleared before any parsing, so a later scan message is
                        // ignored even if parsing below throws.
                        isCameraScanning = false;
                        // Only the last four digits are kept. For example, "4111111111111111"
                        // becomes "1111". A number of four or fewer characters leaves Number
                        // unchanged.
                        if (!string.IsNullOrEmpty(sender.cardNumber) && sender.cardNumber.Length > 4)
                        {
                            Number = sender.cardNumber.Substring(sender.cardNumber.Length - 4);
                        }

                        HolderName = sender.cardholderName;

                        // The last four characters of expr are read as the year and everything
                        // before them as the month. For example, "122027" gives month 12 and year
                        // 2027, and "72027" gives month 7.
                        SelectedDueMonth = int.Parse(sender.expr.Substring(0, sender.expr.Length - 4));
                        SelectedDueYear = int.Parse(sender.expr.Substring(sender.expr.Length - 4, 4));
                        await ServiceLocator.Current.GetInstance<INavigation>().PopModalAsync();
                    });

                    MessagingCenter.Subscribe<Models.CreditCard>(this, "CreditCardScanCancelled",
                        async (sender) =>
                        {
                            // The same ownership check as the success handler, so only the
                            // requesting instance closes the modal page.
                            if (!isCameraScanning)
                            {
                                return;
                            }

                            isCameraScanning = false;
                            await ServiceLocator.Current.GetInstance<INavigation>().PopModalAsync();
                        }
                    );
                }

                return scanWithCameraCommand;
            }
        }

        public Command ScanWithNFCCommand
        {
            get
            {
                if (scanWithNFCCommand == null)
                {
                    scanWithNFCCommand = new Command(() =>
                    {
                        // Flags an NFC scan as in progress. The reader holds this view model only
                        // through a WeakReference, so the reader does not keep it alive, and
                        // results come back through OnAccountRecieved.
                        IsActive = true;
                        ServiceLocator.Current.GetInstance<ICardReader>().BeginScan(new WeakReference<ICreditCardCallback>(this));
                    });
                }

                return scanWithNFCCommand;
            }
        }

        public Command AddTransactionsCommand
        {
            get
            {
                if (addTransactionsCommand == null)
                {
                    // The transactions view model gets this instance as well as the service. Its
                    // TransactionsChanged event marks this form dirty, so the balances are
                    // refreshed when UpdateViewCommand next runs.
                    addTransactionsCommand = new Command(async () =>
                    {
                        var transactionsWiewModel = new CreditCardTransactionsViewModel(creditCardService, this);
                        var transactionsPage = new CreditCardTransactionsView();
                        transactionsPage.BindingContext = transactionsWiewModel;
                        transactionsWiewModel.TransactionsChanged += TransactionsChanged;
                        await ServiceLocator.Current.GetInstance<INavigation>().PushAsync(transactionsPage, true);
                    });
                }

                return addTransactionsCommand;
            }
        }

        private void TransactionsChanged(CreditCardTransactionsViewModel viewModel)
        {
            // Unsubscribes on the first notification, so each opening of the transactions page
            // marks the form dirty at most once and the handler is not attached twice.
            viewModel.TransactionsChanged -= TransactionsChanged;
            this.IsDirty = true;
        }

        public Command UpdateViewCommand
        {
            get
            {
                if (updateViewCommand == null)
                {
                    // Recomputes balances only after a transactions change. The three progress
                    // properties have no setters, so their change notices are raised here after
                    // InitBalances has updated the underlying amounts.
                    updateViewCommand = new Command<EventArgs>((arg) =>
                    {
                        if(!IsDirty)
                        {
                            return;
                        }

                        IsDirty = false;

                        InitBalances();

                        OnPropertyChanged(nameof(CurrentDueAmountProgress));
                        OnPropertyChanged(nameof(CardBalanceProgress));
                        OnPropertyChanged(nameof(DueAmountProgress));
                    });
                }

                return updateViewCommand;
            }
        }

        public string HolderName
        {
            get
            {
                return holderName;
            }

            set
            {
                holderName = value;
                OnPropertyChanged("HolderName");
            }
        }

        public string Number
        {
            get
            {
                return number;
            }

            set
            {
                number = value;
                OnPropertyChanged("Number");
                // MaskedNumber is derived from number, so it gets its own change notice on every
                // set.
                OnPropertyChanged("MaskedNumber");
            }
        }

        public string MaskedNumber
        {
            get
            {
                // Short numbers are appended whole and longer ones keep only their last four
                // characters. For example, "1234" shows as "**** **** **** 1234". The number field
                // must not be null here.
                if (number.Length <= 4)
                {
                    return "**** **** **** " + number;
                }

                return "**** **** **** " + number.Substring(number.Length - 4);
            }
        }

        public int SelectedTransactionsResetDay
        {
            get
            {
                return selectedTransactionsResetDay;
            }

            set
            {
                selectedTransactionsResetDay = value;
                OnPropertyChanged(nameof(SelectedTransactionsResetDay));
            }
        }

        public int SelectedPaymentExpiaryDay
        {
            get
            {
                return selectedPaymentExpiaryDay;
            }

            set
            {
                selectedPaymentExpiaryDay = value;
                OnPropertyChanged(nameof(SelectedPaymentExpiaryDay));
            }
        }

        public string CardAmount
        {
            get
            {
                return cardAmount;
            }

            set
            {
                cardAmount = value;
                OnPropertyChanged("CardAmount");
            }
        }

        public string EmergencyPhoneNumber
        {
            get
            {
                return emergencyPhoneNumber;
            }

            set
            {
                emergencyPhoneNumber = value;
                OnPropertyChanged("EmergencyPhoneNumber");
            }
        }

        public string Memo
        {
            get
            {
                return memo;
            }

            set
            {
                memo = value;
                OnPropertyChanged("Memo");
            }
        }

        public int RemindDueDay
        {
            get
            {
                return remindDueDay;
            }

            set
            {
                remindDueDay = value;
                OnPropertyChanged("RemindDueDay");
            }
        }

        public int SecondRemindDueDay
        {
            get
            {
                return secondRemindDueDay;
            }

            set
            {
                secondRemindDueDay = value;
                OnPropertyChanged("SecondRemindDueDay");
            }
        }

        public bool EnableDueDayAlert
        {
            get 
            {
                return enableDueDayAlert; 
            }

            set 
            { 
                enableDueDayAlert = value;
                OnPropertyChanged("EnableDueDayAlert");
            }
        }

        public bool EnableSecondDueDayAlert
        {
            get 
            {
                return enableSecondDueDayAlert;
            }

            set 
            { 
                enableSecondDueDayAlert = value;
                OnPropertyChanged("EnableSecondDueDayAlert");
            }
        }

        public CardColorType CardColorType
        {
            get
            {
                return this.cardColorType;
            }

            set
            {
                cardColorType = value;
                OnPropertyChanged("CardColorType");
                // CardColorIcon depends on this value, so both notices are raised together.
                OnPropertyChanged("CardColorIcon");
            }
        }

        public string CardColorIcon
        {
            get
            {
                // Maps each color to an image file name, and any value not listed falls back to
                // the blue image.
                switch (CardColorType)
                {
                    case CardColorType.Blue:
                        return "emptyCreditCard.png";
                    case CardColorType.Pink:
                        return "redcreditcard.png";
                    case CardColorType.Gray:
                        return "greycreditcard.png";
                    default:
                        return "emptyCreditCard.png";
                }
            }
        }

        public Command CardColorChangedCommand
        {
            get
            {
                if (cardColorChangedCommand == null)
                {
                    // Takes the chosen color as the command parameter and routes it through the
                    // property setter, so the icon updates as well.
                    cardColorChangedCommand = new Command<CardColorType>((arg) =>
                    {
                        CardColorType = arg;
                    });
                }

                return cardColorChangedCommand;
            }
        }

        public Command SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    saveCommand = new Command(async () =>
                    {
                        if(!await Validate())
                        {
                            return;
                        }

                        // IsInitializing stays true for the whole save and is reset in finally,
                        // even when a service call throws.
                        IsInitializing = true;

                        try
                        {
                            bool isNew = Model == null;
                            Settings settings;
                             
                            // The previous alert settings are captured before they are overwritten
                            // below. They decide which notifications to cancel and which to
                            // reschedule for an existing card.
                            bool oldIsAlertEnabled = false;
                            bool oldIsSecondAlertEnabled = false;
                            int oldAlertDays = 0;
                            int oldSecondAlertDays = 0;
                            int oldTransactionResetDate = 0;

                            if (Model == null)
                            {
                                Model = new Database.Models.CreditCard();
                                settings = new Settings();
                            }
                            else
                            {
                                settings = Model.Settings;

                                oldIsAlertEnabled = settings.IsAlertEnabled;
                                oldIsSecondAlertEnabled = settings.IsSecondAlertEnabled;
                                oldAlertDays = settings.AlertDays;
                                oldSecondAlertDays = settings.SecondAlertDays;
                                oldTransactionResetDate = Model.TransactionsResetDay;
                            }

                            // Validate has already checked that CardAmount parses as a decimal
                            // with the same current-culture rules, so this Parse is expected to
                            // succeed.
                            Model.CardAmount = decimal.Parse(CardAmount);
                            // Only month and year are chosen on the form, so the due date is
                            // always stored as the 1st of that month.
                            Model.CardDueDate = new DateTime(SelectedDueYear, SelectedDueMonth, 1);
                            Model.CardHolderName = HolderName;
                            Model.CardNumber = Number;
                            Model.CreditCardType = (int)Infrastructure.CreditCardType.Regular;
                            Model.Description = Description;
                            Model.EmergencyPhoneNumber = EmergencyPhoneNumber;
                            Model.Memo = Memo;
                            Model.PaymentExpiaryDay = SelectedPaymentExpiaryDay;
                            Model.TransactionsResetDay = SelectedTransactionsResetDay;
                            Model.CardType = (int)CardType.Key;
                            Model.CardColorType = (int)CardColorType;

                            settings.IsAlertEnabled = EnableDueDayAlert;
                            settings.IsSecondAlertEnabled = EnableSecondDueDayAlert;
                            settings.AlertDays = RemindDueDay;
                            settings.SecondAlertDays = SecondRemindDueDay;

                            // A new card is added before its settings so the settings can be
                            // linked to it. Then every date returned by GetAlertDates is scheduled
                            // to repeat monthly, keyed by its notification id.
                            if (isNew)
                            {
                                await creditCardService.AddCreditCardAsync(Model);
                                await creditCardService.AddSettings(Model, settings);
                                var alertDates = creditCardService.GetAlertDates(settings);
                                
                                foreach(var alert in alertDates)
                                {
                                    localNotificationService.LocalNotification(creditCardService.AlertTitle, creditCardService.GetAlertBody(settings), alert.Key, alert.Value, RepeatType.Month);
                                }
                            }
                            else
                            {
                                await creditCardService.UpdateCreditCardAsync(Model);
                                await creditCardService.UpdateSettings(Model, settings);
                                
                                // The first alert's notification id is settings.Id. It is
                                // cancelled only if it was enabled before and either its enabled
                                // state or the statement day changed.
                                if((oldIsAlertEnabled != EnableDueDayAlert || oldTransactionResetDate != SelectedTransactionsResetDay) && oldIsAlertEnabled)
                                {
                                    localNotificationService.Cancel(settings.Id);
                                }

                                // The second alert's notification id is settings.Id plus the
                                // service's SecondAlertId offset. The same cancel rule applies as
                                // for the first alert.
                                if ((oldIsSecondAlertEnabled != EnableSecondDueDayAlert || oldTransactionResetDate != SelectedTransactionsResetDay) && oldIsSecondAlertEnabled)
                                {
                                    localNotificationService.Cancel(settings.Id + creditCardService.SecondAlertId);
                                }

                                // Reschedules the first alert when its enabled state, its day
                                // count or the statement day changed, and only if it is now
                                // enabled.
                                if(oldIsAlertEnabled != EnableDueDayAlert || oldAlertDays != RemindDueDay || oldTransactionResetDate != SelectedTransactionsResetDay)
                                {
                                    if (EnableDueDayAlert)
                                    {
                                        // The first alert is the entry whose key equals
                                        // settings.Id. First throws InvalidOperationException if
                                        // GetAlertDates returns no such entry.
                                        var alertDay = creditCardService.GetAlertDates(settings).First(s => s.Key == settings.Id);
                                        localNotificationService.LocalNotification(creditCardService.AlertTitle, creditCardService.GetAlertBody(settings), alertDay.Key, alertDay.Value, RepeatType.Month);
                                    }
                                }

                                if (oldIsSecondAlertEnabled != EnableSecondDueDayAlert || oldSecondAlertDays != SecondRemindDueDay || oldTransactionResetDate != SelectedTransactionsResetDay)
                                {
                                    if (EnableSecondDueDayAlert)
                                    {
                                        // The second alert is taken as the first entry whose key
                                        // differs from settings.Id.
                                        var secondAlertDay = creditCardService.GetAlertDates(settings).First(s => s.Key != settings.Id);
                                        localNotificationService.LocalNotification(creditCardService.AlertTitle, creditCardService.GetAlertBody(settings), secondAlertDay.Key, secondAlertDay.Value, RepeatType.Month);
                                    }
                                }
                            }

                            // Runs for both new and updated cards, after the service calls have
                            // finished, so the file reflects the saved settings.
                            await SaveAlertsToFile();
                        }
                        finally
                        {
                            this.IsInitializing = false;
                        }

                        if (this.CreditCardAdded != null)
                        {
                            this.CreditCardAdded(this);
                        }

                        // Closes the form after the CreditCardAdded handlers have run.
                        await ServiceLocator.Current.GetInstance<INavigation>().PopAsync(true);
                    });
                }

                return saveCommand;
            }
        }

        public bool IsActive { get; set; }

        /// <summary>
        /// Receives NFC scan results and copies them into the form fields. It ends the scan with
        /// EndScan whatever the input; a null or empty field is skipped by every cleanup step.
        /// </summary>
        public void OnAccountRecieved(string ccNumber, string name, string expDate, string iban, string desc, List<TransactionLogRecord> records)
        {
            if (!string.IsNullOrEmpty(ccNumber))
            {
                // Newline and '|' characters are removed from the number, name and expiry text
                // before use.
                ccNumber = ccNumber.Replace("\n", "");
                ccNumber = ccNumber.Replace("|", "");
            }
            
            if (!string.IsNullOrEmpty(name))
            {
                name = name.Replace("\n", "");
                name = name.Replace("|", "");
            }

            if (!string.IsNullOrEmpty(expDate))
            {
                expDate = expDate.Replace("\n", "");
                expDate = expDate.Replace("|", "");
            }

            if (!string.IsNullOrEmpty(desc))
            {
                // Removes the listed character sequences from the description, in this order,
                // before it is shown or searched.
                desc = desc.Replace("P\n", "");
                desc = desc.Replace("P\v", "");
                desc = desc.Replace("|", "");
                desc = desc.Replace("P\u0010", "");
                desc = desc.Replace("P \u0010", "");
                desc = desc.Replace("\n\u0010", "");
            }

            if (!string.IsNullOrEmpty(ccNumber) && ccNumber.Length > 4)
            {
                Number = ccNumber.Substring(ccNumber.Length - 4);
            }

            // Holder name and description are assigned even when empty or null, so they replace
            // anything typed earlier.
            HolderName = name;
            Description = desc;

            // Expects five characters, read as two-digit month, one separator and two-digit year.
            // For example, "09/27" gives month 9 and year 2027. Any other length leaves the due
            // month and year unchanged.
            if (!string.IsNullOrEmpty(expDate) && expDate.Length == 5)
            {
                SelectedDueMonth = int.Parse(expDate.Substring(0, 2));
                SelectedDueYear = 2000 + int.Parse(expDate.Substring(3, 2));
            }

            if (!string.IsNullOrEmpty(desc))
            {
                // The description was assigned before this lowercasing, so Description keeps its
                // original casing. Only this local copy is used for the keyword match.
                desc = desc.ToLowerInvariant();

                // Keywords are tested in this order, and the first match picks the CardTypes entry
                // at the matching index. No match picks entry 0, "Other".
                if (desc.Contains("visa"))
                {
                    CardType = CardTypes[1];
                }
                else if (desc.Contains("mastercard"))
                {
                    CardType = CardTypes[2];
                }
                else if (desc.Contains("maestro"))
                {
                    CardType = CardTypes[3];
                }
                else if (desc.Contains("express"))
                {
                    CardType = CardTypes[4];
                }
                else if (desc.Contains("discover"))
                {
                    CardType = CardTypes[5];
                }
                else
                {
                    CardType = CardTypes[0];
                }
            }

            ServiceLocator.Current.GetInstance<ICardReader>().EndScan();
        }

        /// <summary>
        /// Overwrites alarms.json in the database directory with all alerts from the card service,
        /// converted and serialized as JSON.
        /// </summary>
        private async Task SaveAlertsToFile()
        {
            try
            {
                IHelperService helperService = ServiceLocator.Current.GetInstance<IHelperService>();
                var fileName = "alarms.json";
                var filePath = Path.Combine(helperService.GetDatabasePath(), fileName);
                var alertsText = JsonConvert.SerializeObject(creditCardService.GetAlerts(helperService).Select(s => s.ToAlert()).ToList());
                File.WriteAllText(filePath, alertsText);
            }
            catch
            {
                await ServiceLocator.Current.GetInstance<IDialogManagerService>().DisplayAlertAsync("Error", "A problem accrued while setting the alert. Please try again and if the problem persists contact us at office@vendor.example", "OK");
            }
        }

        /// <summary>
        /// Shows a warning dialog and returns false if any check fails. Each failing check
        /// overwrites error, so only the last failing check's message is shown; for example, an
        /// empty description wins over every other problem.
        /// </summary>
        private async Task<bool> Validate()
        {
            string error = string.Empty;

            if (SelectedTransactionsResetDay == 0)
            {
                error = "Statement Day is mandatory field.";
            }

            if (SelectedPaymentExpiaryDay == 0)
            {
                error = "Payment Due Day is mandatory field.";
            }

            if (string.IsNullOrEmpty(CardAmount) || decimal.TryParse(CardAmount, out decimal amount) == false)
            {
                error = "Amount should be valid numeral.";
            }

            if (string.IsNullOrEmpty(Number))
            {
                error = "Card number field is required.";
            }

            if (cardType == null)
            {
                error = "Card type field is required.";
            }

            if(string.IsNullOrEmpty(Description))
            {
                error = "Description field is required.";
            }

            if (string.IsNullOrEmpty(error) == false)
            {
                await ServiceLocator.Current.GetInstance<IDialogManagerService>().DisplayAlertAsync("Warning", error, "OK");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Cancels scheduled notifications using the same ids the save command assigns, removes the
        /// card, then rewrites the alerts file without it. Model and its Settings must be set.
        /// </summary>
        public async Task DeleteAsync()
        {
            if (this.Model.Settings.IsAlertEnabled)
            {
                localNotificationService.Cancel(this.Model.Settings.Id);
            }

            if (this.Model.Settings.IsSecondAlertEnabled)
            {
                localNotificationService.Cancel(this.Model.Settings.Id + creditCardService.SecondAlertId);
            }

            await this.creditCardService.RemoveCreditCardAsync(this.Model);
            await SaveAlertsToFile();
        }

        /// <summary>
        /// Copies a stored card into the editable properties, each of which raises its change
        /// notice. Model is assigned first so the later reads come from the new card.
        /// </summary>
        public void Init(Database.Models.CreditCard creditCard)
        {
            this.Model = creditCard;
            SelectedDueMonth = Model.CardDueDate.Month;
            SelectedDueYear = Model.CardDueDate.Year;
            this.Description = Model.Description;
            this.HolderName = Model.CardHolderName;
            this.Number = Model.CardNumber;
            SelectedTransactionsResetDay = Model.TransactionsResetDay;
            this.SelectedPaymentExpiaryDay = Model.PaymentExpiaryDay;
            this.CardAmount = Model.CardAmount.ToString();
            this.EmergencyPhoneNumber = Model.EmergencyPhoneNumber;
            this.Memo = Model.Memo;
            this.RemindDueDay = Model.Settings.AlertDays;
            this.SecondRemindDueDay = Model.Settings.SecondAlertDays;
            this.EnableDueDayAlert = Model.Settings.IsAlertEnabled;
            this.EnableSecondDueDayAlert = Model.Settings.IsSecondAlertEnabled;
            // A stored type number with no matching entry yields null, which the CardType setter
            // ignores, so the previous selection stays.
            this.CardType = CardTypes.FirstOrDefault(ct => (int)ct.Key == creditCard.CardType);
            CardColorType = (Infrastructure.CardColorType)creditCard.CardColorType;
        }

        private void InitBalances()
        {
            var transactions = Model.Transactions;
            // Balance is the limit plus each transaction's amount times its TransactionSign. For
            // example, a limit of 5000 with signed amounts -300 and +100 gives 4800.
            CardBalance = Model.CardAmount + transactions.Sum(tr => tr.Amount * tr.TransactionSign());

            int transactionResetDay = Model.TransactionsResetDay;
            DateTime payementResetDate;
            var today = DateTime.Now;

            // The statement cutoff is this month's statement day when that day has already passed.
            // Otherwise it is last month's statement day, including when the day is today. This
            // branch always gives a valid date because the day is below today's day.
            if (transactionResetDay < today.Day)
            {
                payementResetDate = new DateTime(today.Year, today.Month, transactionResetDay);
            }
            else
            {
                var payementResetDateTime = today.AddMonths(-1);

                // Clamps the statement day to the previous month's length. For example, day 31
                // against a 28-day month becomes the 28th. The clamped value is also used later
                // for PaymentExpiaryDay.
                if (transactionResetDay > DateTime.DaysInMonth(payementResetDateTime.Year, payementResetDateTime.Month))
                {
                    transactionResetDay = DateTime.DaysInMonth(payementResetDateTime.Year, payementResetDateTime.Month);
                }

                payementResetDate = new DateTime(payementResetDateTime.Year, payementResetDateTime.Month, transactionResetDay);
            }

            // Due is every signed amount before the cutoff plus only Regular-type transactions on
            // or after it. For example, -300 before the cutoff, -50 Regular after it and -20 of
            // another type after it give -350.
            DueAmount = transactions.Where(tr => tr.Date < payementResetDate).Sum(tr => tr.Amount * tr.TransactionSign());
            DueAmount += transactions.Where(tr => tr.Date >= payementResetDate && tr.TransactionType == (int)TransactionType.Regular).Sum(tr => tr.Amount * tr.TransactionSign());

            // A zero or positive due is reset to 0, so only a negative due is kept.
            if (DueAmount >= 0)
            {
                this.DueAmount = 0;
            }

            // Current due is the total of all signed amounts minus the clamped due. Continuing the
            // example, -370 - (-350) = -20.
            CurrentDueAmount = transactions.Sum(tr => tr.Amount * tr.TransactionSign()) - dueAmount;
            // The payment date is this month if the payment day has passed. Otherwise it is this
            // month if the possibly clamped statement day has passed, and next month if not. The
            // last two branches clamp the day to that month's length; the first needs no clamp
            // because the day is below today's day.
            PaymentExpiaryDay = Model.PaymentExpiaryDay < today.Day ? new DateTime(today.Year, today.Month, Model.PaymentExpiaryDay) 
                : transactionResetDay < today.Day
                 ? new DateTime(today.Year, today.Month, Math.Min(Model.PaymentExpiaryDay, DateTime.DaysInMonth(today.Year, today.Month)))
                 : new DateTime(today.AddMonths(1).Year, today.AddMonths(1).Month, Math.Min(Model.PaymentExpiaryDay, DateTime.DaysInMonth(today.AddMonths(1).Year, today.AddMonths(1).Month)));
        }
    }
}
