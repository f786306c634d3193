/*
 * Drives the side menu. Each command builds a new page on every run and passes it to
 * INavigationService.SetDetailPage. The Home and Balances pages both bind to the HomeViewModel
 * resolved from the service locator. Settings binds to the resolved SettingsViewModel, and
 * Transactions gets a newly built CreditCardTransactionsViewModel. The About page gets no binding
 * context here. Commands are created lazily on first read and reused after that.
 */
using CommonServiceLocator;
using CreditCardManager.Interfaces;
using CreditCardManager.Views;
using Xamarin.Forms;

namespace CreditCardManager.ViewModels
{
    public class MenuViewModel : BaseViewModel
    {
        private Command homeCommand;
        private Command balancesCommand;
        private Command transactionsCommand;
        private Command settingsCommand;
        private Command aboutCommand;

        public Command HomeCommand
        {
            get
            {
                // Created on first read. Running it builds a new page each time, but the binding
                // context is resolved from the locator.
                if (homeCommand == null)
                {
                    homeCommand = new Command(() => {
                        var page = new HomeView();
                        page.BindingContext = ServiceLocator.Current.GetInstance<HomeViewModel>();
                        ServiceLocator.Current.GetInstance<INavigationService>().SetDetailPage(page);
                    });
                }

                return homeCommand;
            }
        }
        public Command BalancesCommand
        {
            get
            {
                if (balancesCommand == null)
                {
                    balancesCommand = new Command(() => {
                        var page = new CreditCardBalancesView();
                        // The balances page binds to the same view model type as the home page, so
                        // it uses HomeViewModel's card list and layout sizes.
                        page.BindingContext = ServiceLocator.Current.GetInstance<HomeViewModel>();
                        ServiceLocator.Current.GetInstance<INavigationService>().SetDetailPage(page);
                    });
                }

                return balancesCommand;
            }
        }
        public Command SettingsCommand
        {
            get
            {
                if (settingsCommand == null)
                {
                    settingsCommand = new Command(() => {
                        var page = new SettingsView();
                        page.BindingContext = ServiceLocator.Current.GetInstance<SettingsViewModel>();
                        ServiceLocator.Current.GetInstance<INavigationService>().SetDetailPage(page);
                    });
                }

                return settingsCommand;
            }
        }
        public Command AboutCommand
        {
            get
            {
                if (aboutCommand == null)
                {
                    aboutCommand = new Command(() => {
                        var page = new AboutView();
                        // Unlike the other menu pages, no binding context is assigned.
                        ServiceLocator.Current.GetInstance<INavigationService>().SetDetailPage(page);
                    });
                }

                return aboutCommand;
            }
        }

        public Command TransactionsCommand
        {
            get
            {
                if (transactionsCommand == null)
                {
                    transactionsCommand = new Command(() => {
                        var page = new TransactionsView();
                        // Builds a new view model on every run, passing it the card service
                        // resolved from the locator.
                        page.BindingContext = new CreditCardTransactionsViewModel(ServiceLocator.Current.GetInstance<ICreditCardService>());
                        ServiceLocator.Current.GetInstance<INavigationService>().SetDetailPage(page);
                    });
                }

                return transactionsCommand;
            }
        }
    }
}
