/*
 * Backs the card list screen. The constructor starts an asynchronous load of the stored cards and
 * wraps each one in a CreditCardViewModel. When the load finishes, it sets the empty-list flag and
 * raises a change for CreditCards on the main thread, so the bound list picks up the new
 * collection. Each command is created on first read and pushes an editor or balance page through
 * the INavigation resolved from the service locator. Add and edit subscribe to the page model's
 * CreditCardAdded event; their handlers unsubscribe themselves, then add the card or refresh the
 * matching row. Layout sizes come from the screen width and are announced again when the
 * orientation command runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonServiceLocator;
using CreditCardManager.Database.Models;
using CreditCardManager.Interfaces;
using CreditCardManager.Views;
using Xamarin.Forms;

namespace CreditCardManager.ViewModels
{
    public class HomeViewModel : BaseViewModel
    {
        /// <summary>
        /// Backs IsVisibleInfoText, which is true when the list holds no cards.
        /// </summary>
        private bool isVisibleInfoText;
        private Command addCreditCardCommand;
        private Command editCreditCardCommand;
        private Command orientationChangedCommand;
        /// <summary>
        /// Stays null until the constructor's load continuation assigns it; that is its only
        /// assignment, and after it the collection is changed in place.
        /// </summary>
        private ObservableCollection<CreditCardViewModel> creditCards;
        private Command creditCardSelectedCommand;
        private Command deleteItemCommand;
        private readonly ICreditCardService creditCardService;
        private readonly ILocalNotificationService localNotificationService;
        private readonly IHelperService helperService;

        public HomeViewModel(ICreditCardService creditCardService, ILocalNotificationService localNotificationService, IHelperService helperService)
        {
            this.creditCardService = creditCardService;
            this.localNotificationService = localNotificationService;
            this.helperService = helperService;
            // The continuation can run off the UI thread, so the flag update and change
            // notification are sent through BeginInvokeOnMainThread.
            creditCardService.GetCreditCardsAsync().ContinueWith(task =>
            {
                creditCards = new ObservableCollection<CreditCardViewModel>(task.Result.Select(card => new CreditCardViewModel(card, creditCardService, localNotificationService)));
                Device.BeginInvokeOnMainThread(() =>
                {
                    IsVisibleInfoText = !creditCards.Any();
                    // CreditCards has no setter, so this notification is the only way bindings
                    // learn that the field was assigned.
                    OnPropertyChanged(nameof(CreditCards));
                });
            });
        }

        public bool IsVisibleInfoText
        {
            get => isVisibleInfoText;
            set
            {
                // Skips PropertyChanged when the value is unchanged.
                if (isVisibleInfoText == value)
                    return;
                isVisibleInfoText = value;
                OnPropertyChanged(nameof(IsVisibleInfoText));
            }
        }
        public double RowHeight
        {
            get
            {
                // Computed on every read. For example, a screen width of 400 gives 400 * 0.65 - 10
                // = 250.
                return helperService.GetScreenWidth() * 0.65 - 10;
            }
        }
        public double ImageWidth
        {
            get
            {
                // Divides the 0.65 factor back out: with RowHeight 250, 250 / 0.65 ≈ 384.6, minus
                // 40 ≈ 344.6.
                return RowHeight / 0.65 - 40;
            }
        }
        public GridLength ChipStartingPosition
        {
            get
            {
                // This is an absolute grid length. With ImageWidth ≈ 344.6, the chip offset is ≈
                // 43.1.
                return new GridLength(ImageWidth / 8);
            }
        }
        public double CardTypeWidth
        {
            get
            {
                return ImageWidth / 7;
            }
        }
        public double CardTypeHeight
        {
            get
            {
                // With RowHeight 250 this gives 62.5.
                return RowHeight / 4;
            }
        }

        public ObservableCollection<CreditCardViewModel> CreditCards
        {
            get
            {
                return creditCards;
            }
        }



        public Command AddCreditCardCommand
        {
            get
            {
                // Created once on the first read; later reads return the same instance.
                if (addCreditCardCommand == null)
                {
                    addCreditCardCommand = new Command(async () => {
                        var page = new CreditCardView();
                        // A null model gives an editor for a new card.
                        var viewModel = new CreditCardViewModel(null, creditCardService, localNotificationService);
                        page.BindingContext = viewModel;
                        // The handler detaches itself when the event fires, so each subscription
                        // handles one save.
                        viewModel.CreditCardAdded += ViewModel_CreditCardAdded;
                        await ServiceLocator.Current.GetInstance<INavigation>().PushAsync(page);
                    });
                }

                return addCreditCardCommand;
            }
        }
        public Command CreditCardSelectedCommand
        {
            get
            {
                if (creditCardSelectedCommand == null)
                {
                    // The tapped list item itself becomes the balance page's binding context, so
                    // that page shares the instance shown in the list.
                    creditCardSelectedCommand = new Command<ItemTappedEventArgs>(async (obj) => {
                        var viewModel = obj.Item as CreditCardViewModel;
                        var page = new CreditCardBalanceView();
                        page.BindingContext = viewModel;
                        await ServiceLocator.Current.GetInstance<INavigation>().PushAsync(page);
                    });
                }

                return creditCardSelectedCommand;
            }
        }
        public Command EditCreditCardCommand
        {
            get
            {
                if (editCreditCardCommand == null)
                {
                    editCreditCardCommand = new Command<ItemTappedEventArgs>(async (obj) => {
                        var viewModelTmp = obj.Item as CreditCardViewModel;
                        var page = new CreditCardView();
                        // The editor gets a separate view model built from the tapped card's
                        // Model, so edits don't touch the list row until
                        // ViewModel_CreditCardUpdated applies them.
                        var viewModel = new CreditCardViewModel(viewModelTmp.Model, creditCardService, localNotificationService);
                        page.BindingContext = viewModel;
                        viewModel.CreditCardAdded += ViewModel_CreditCardUpdated;
                        await ServiceLocator.Current.GetInstance<INavigation>().PushAsync(page);
                    });
                }

                return editCreditCardCommand;
            }
        }
        public Command OrientationChangedCommand
        {
            get
            {
                if (orientationChangedCommand == null)
                {
                    // The five size properties are computed from screen width and nothing else
                    // notifies bindings, so each one is announced here after a rotation.
                    orientationChangedCommand = new Command<EventArgs>((arg) => {
                        OnPropertyChanged(nameof(RowHeight));
                        OnPropertyChanged(nameof(ImageWidth));
                        OnPropertyChanged(nameof(ChipStartingPosition));
                        OnPropertyChanged(nameof(CardTypeWidth));
                        OnPropertyChanged(nameof(CardTypeHeight));
                    });
                }

                return orientationChangedCommand;
            }
        }
        public Command DeleteItemCommand
        {
            get
            {
                if (deleteItemCommand == null)
                {
                    deleteItemCommand = new Command<CreditCardViewModel>(async (CreditCardViewModel viewModel) =>
                    {
                        // Choosing Cancel leaves both the stored card and the list unchanged.
                        if (!await ServiceLocator.Current.GetInstance<IDialogManagerService>().DisplayAlertAsync("Warning", "Are you sure you want to remove this item?", "OK", "Cancel"))
                        {
                            return;
                        }
                        // The stored card is deleted before the list changes. If DeleteAsync
                        // throws, the Remove below is never reached.
                        await viewModel.DeleteAsync();
                        creditCards.Remove(viewModel);
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            IsVisibleInfoText = !creditCards.Any();
                            OnPropertyChanged(nameof(CreditCards));
                        });

                    });
                }

                return deleteItemCommand;
            }
        }

        /// <summary>
        /// Finds the list row with the same Model.Id and reinitialises it on the main thread with
        /// the edited model, so the bound row shows the new values.
        /// </summary>
        private void ViewModel_CreditCardUpdated(CreditCardViewModel viewModel)
        {
            viewModel.CreditCardAdded -= ViewModel_CreditCardUpdated;
            var creditCard = creditCards.FirstOrDefault(cc => cc.Model.Id == viewModel.Model.Id);
            Device.BeginInvokeOnMainThread(() =>
            {
                creditCard.Init(viewModel.Model);
            });
        }
        /// <summary>
        /// Adds the editor's own view model instance to the list, then updates the empty-list flag
        /// and notification the same way the constructor does.
        /// </summary>
        private void ViewModel_CreditCardAdded(CreditCardViewModel viewModel)
        {
            viewModel.CreditCardAdded -= ViewModel_CreditCardAdded;
            creditCards.Add(viewModel);
            Device.BeginInvokeOnMainThread(() =>
            {
                IsVisibleInfoText = !creditCards.Any();
                OnPropertyChanged(nameof(CreditCards));
            });
        }
    }
}
