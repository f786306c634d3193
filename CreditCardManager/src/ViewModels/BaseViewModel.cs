/*
 * Base for view models that raises change notifications for bindings and supplies back and cancel
 * commands, which resolve navigation from the global service locator on each run, with an
 * overridable hook called before a modal page closes.
 */
using System.ComponentModel;
using CommonServiceLocator;
using Xamarin.Forms;

namespace CreditCardManager.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        bool isInitializing;

        public bool IsInitializing
        {
            get
            {
                return isInitializing;
            }
            set
            {
                // Equal values return early so bindings aren't notified of unchanged state.
                if (value == isInitializing)
                    return;

                isInitializing = value;
                OnPropertyChanged("IsInitializing");
            }
        }

        /// <summary>
        /// These raise no change notifications, so bound views won't refresh when they are set.
        /// </summary>
        public bool IsValid { get; set; }
        public bool IsDirty { get; set; }

        Command backCommand;
        Command cancelCommand;

        public Command BackCommand => backCommand ?? (backCommand =
            new Command(async () =>
            {
                var navigation = ServiceLocator.Current.GetInstance<INavigation>();
                await navigation.PopAsync();
            }));

        public Command CancelCommand => cancelCommand ?? (cancelCommand =
            new Command(async () =>
            {
                // Runs before the pop, so subclasses act while the modal page is still shown.
                OnCancel();

                var navigation = ServiceLocator.Current.GetInstance<INavigation>();
                await navigation.PopModalAsync();
            }));

        protected virtual void OnCancel()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
