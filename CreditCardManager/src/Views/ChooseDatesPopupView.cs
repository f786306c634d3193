/*
 * Lays out the popup in code: a centred panel with a From row and a To row, each a label and a
 * date picker bound by path, then Cancel and Save buttons bound to CancelPopupCommand and
 * SaveCommand. The page sets no binding context itself, so whoever shows it must supply one with
 * FromDate, ToDate and those two commands; the BackgroundColor resource must exist in the
 * application dictionary.
 */
using CreditCardManager.Controls;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace CreditCardManager.Views
{
    /// <summary>
    /// A popup to choose the From and To dates of the transactions shown; bound to ChooseDatesPopupViewModel.
    /// </summary>
    public class ChooseDatesPopupView : PopupPage
    {
        public ChooseDatesPopupView()
        {
            var form = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20),
                Padding = new Thickness(10),
                BackgroundColor = (Color)Application.Current.Resources["BackgroundColor"]
            };

            form.Children.Add(CreateDateRow("From", "FromDate"));
            form.Children.Add(CreateDateRow("To", "ToDate"));

            var buttons = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.End };
            var cancel = new Button { Text = "Cancel" };
            cancel.SetBinding(Button.CommandProperty, "CancelPopupCommand");
            buttons.Children.Add(cancel);
            var save = new Button { Text = "Save" };
            save.SetBinding(Button.CommandProperty, "SaveCommand");
            buttons.Children.Add(save);
            form.Children.Add(buttons);

            Content = form;
        }

        /// <summary>
        /// Builds one row, a 60-wide label followed by a picker whose Date follows the given path.
        /// </summary>
        private static StackLayout CreateDateRow(string text, string path)
        {
            var row = new StackLayout { Orientation = StackOrientation.Horizontal };
            row.Children.Add(new Label { Text = text, VerticalOptions = LayoutOptions.Center, WidthRequest = 60 });
            // The format shows the day and month as two digits each and the year as four,
            // separated by dots.
            var picker = new ExtendedDatePicker { Format = "dd.MM.yyyy" };
            picker.SetBinding(DatePicker.DateProperty, path);
            row.Children.Add(picker);
            return row;
        }
    }
}
