/*
 * Backs a popup for choosing a date range: the constructor takes the starting dates, a callback
 * and the navigation used to close the popup; setting FromDate or ToDate notifies bindings, Save
 * passes both current dates to the callback and then closes the popup, and Cancel only closes it.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace CreditCardManager.ViewModels
{
    public class ChooseDatesPopupViewModel : BaseViewModel
    {
        Command saveCommand;
        Command cancelCommand;

        DateTime fromDate;
        DateTime toDate;

        readonly INavigation navigation;
        readonly Action<DateTime, DateTime> onSaved;

        /// <summary>
        /// No check that fromDate comes before toDate is made here or on save.
        /// </summary>
        public ChooseDatesPopupViewModel(DateTime fromDate, DateTime toDate, Action<DateTime, DateTime> onSaved, INavigation navigation)
        {
            this.fromDate = fromDate;
            this.toDate = toDate;

            this.onSaved = onSaved;
            this.navigation = navigation;
        }

        public DateTime FromDate
        {
            get => fromDate;
            set
            {
                fromDate = value;
                OnPropertyChanged(nameof(FromDate));
            }
        }

        public DateTime ToDate
        {
            get => toDate;
            set
            {
                toDate = value;
                OnPropertyChanged(nameof(ToDate));
            }
        }

        public Command CancelPopupCommand => cancelCommand ?? (cancelCommand =
            new Command(async () => await navigation.PopPopupAsync()));
        public Command SaveCommand => saveCommand ?? (saveCommand =
            new Command(async () =>
            {
                // A null callback is skipped, and the popup still closes.
                onSaved?.Invoke(FromDate, ToDate);
                await navigation.PopPopupAsync();
            }));
    }
}
