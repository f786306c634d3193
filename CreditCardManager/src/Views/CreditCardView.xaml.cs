/*
 * Builds the card edit form in code: InitializeComponent registers a converter, then adds a Save
 * toolbar item and a grid holding a scrolling form on top and an ad view below. The form is put
 * together from helper methods that each return a two-column row, label in column 0 and control in
 * column 1, bound by path to a binding context the page does not set. An activity indicator over
 * the form shows while IsInitializing is true. FindResource tries the page's own resources first,
 * which hold the converter, and falls back to application resources for colours.
 */
using System.Linq;
using CreditCardManager.Controls;
using CreditCardManager.Converters;
using CreditCardManager.Infrastructure;
using CreditCardManager.ViewModels;
using FormsPlugin.Iconize;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CreditCardManager.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreditCardView : Xamarin.Forms.ContentPage
    {
        public CreditCardView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resources is created before any FindResource call, since the colour images fetch the
        /// converter from it. Row 0 of the root grid, a star row, holds both the scroll view and
        /// the activity indicator laid over it, and the Auto row 1 holds the ad view.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary();
            Resources.Add("CardColorTypeToImageConverter", new CardColorTypeToImageConverter());
            BackgroundColor = (Color)FindResource("BackgroundColor");

            var saveItem = new IconToolbarItem { Text = "Save" };
            saveItem.SetBinding(MenuItem.CommandProperty, "SaveCommand");
            ToolbarItems.Add(saveItem);

            var rootGrid = new Grid();
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var form = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10)
            };

            form.Children.Add(CreateEntryRow("Card Description*", "Description", "Bank of America Visa"));

            var cardTypeRow = CreateFieldGrid("Card Type*");
            var cardTypePicker = new ExtendedPicker
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ItemDisplayBinding = new Binding("Value")
            };
            cardTypePicker.SetBinding(Picker.ItemsSourceProperty, "CardTypes", BindingMode.OneTime);
            cardTypePicker.SetBinding(Picker.SelectedItemProperty, "CardType");
            var cardTypeHolder = CreateUnderlined(cardTypePicker);
            Grid.SetColumn(cardTypeHolder, 1);
            cardTypeRow.Children.Add(cardTypeHolder);
            form.Children.Add(cardTypeRow);

            var creditCardHeader = CreateHeader("CREDIT CARD");
            var scanPanel = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End
            };
            var cameraButton = new IconButton
            {
                Text = "fa-camera",
                TextColor = (Color)FindResource("PrimaryHeaderTextColor"),
                WidthRequest = 40,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = GetScanButtonBackground()
            };
            cameraButton.SetBinding(Button.CommandProperty, "ScanWithCameraCommand");
            scanPanel.Children.Add(cameraButton);
            var nfcButton = new IconButton
            {
                Text = "fa-mobile",
                TextColor = (Color)FindResource("PrimaryHeaderTextColor"),
                WidthRequest = 40,
                FontSize = 20,
                BackgroundColor = GetScanButtonBackground(),
                IsVisible = Device.RuntimePlatform == Device.Android
            };
            nfcButton.SetBinding(Button.CommandProperty, "ScanWithNFCCommand");
            scanPanel.Children.Add(nfcButton);
            creditCardHeader.Children.Add(scanPanel);
            form.Children.Add(creditCardHeader);

            form.Children.Add(CreateEntryRow("Holder Name", "HolderName", "Max Planck"));

            var numberRow = CreateFieldGrid("Last 4 Digits Card Number*");
            var numberEntry = CreateEntry("Number", "**** **** **** 1234");
            numberEntry.MaxLength = 4;
            numberRow.Children.Add(numberEntry);
            form.Children.Add(numberRow);

            var dueDateRow = CreateFieldGrid("Due Date*");
            var dueDatePanel = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetColumn(dueDatePanel, 1);
            var monthPicker = new ExtendedPicker
            {
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = 30
            };
            monthPicker.SetBinding(Picker.SelectedItemProperty, "SelectedDueMonth");
            monthPicker.ItemsSource = Enumerable.Range(1, 12).ToArray();
            dueDatePanel.Children.Add(CreateUnderlined(monthPicker));
            dueDatePanel.Children.Add(new Label
            {
                Text = "/",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                Margin = new Thickness(5, 0, 5, 0)
            });
            var yearPicker = new ExtendedPicker { HorizontalOptions = LayoutOptions.Start };
            yearPicker.SetBinding(Picker.ItemsSourceProperty, "CardYearList");
            yearPicker.WidthRequest = 70;
            yearPicker.SetBinding(Picker.SelectedItemProperty, "SelectedDueYear");
            dueDatePanel.Children.Add(CreateUnderlined(yearPicker));
            dueDateRow.Children.Add(dueDatePanel);
            form.Children.Add(dueDateRow);

            var colorRow = CreateFieldGrid("Card Color");
            var colorPanel = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetColumn(colorPanel, 1);
            colorPanel.Children.Add(CreateColorImage(CardColorType.Blue, LayoutOptions.Start));
            colorPanel.Children.Add(CreateColorImage(CardColorType.Pink, LayoutOptions.Center));
            colorPanel.Children.Add(CreateColorImage(CardColorType.Gray, LayoutOptions.End));
            colorRow.Children.Add(colorPanel);
            form.Children.Add(colorRow);

            form.Children.Add(CreateHeader("PAYMENT"));

            var amountRow = CreateFieldGrid("Card Amount*");
            var amountEntry = CreateEntry("CardAmount", "1000");
            amountEntry.Keyboard = Keyboard.Numeric;
            amountRow.Children.Add(amountEntry);
            form.Children.Add(amountRow);

            form.Children.Add(CreateDayPickerRow("Payment Due Day*", "SelectedPaymentExpiaryDay"));
            form.Children.Add(CreateDayPickerRow("Statement Day*", "SelectedTransactionsResetDay"));

            form.Children.Add(CreateHeader("ADDITIONAL INFO"));

            var emergencyRow = CreateFieldGrid("Emergency Number");
            var emergencyEntry = CreateEntry("EmergencyPhoneNumber", "+1 555 010 1234");
            emergencyEntry.Keyboard = Keyboard.Telephone;
            emergencyRow.Children.Add(emergencyEntry);
            form.Children.Add(emergencyRow);

            form.Children.Add(CreateEntryRow("Memo", "Memo", "Additional Data"));

            form.Children.Add(CreateHeader(null));

            form.Children.Add(CreateReminderRow("Payment Due Day Alert", "RemindDueDay", "EnableDueDayAlert"));
            form.Children.Add(CreateReminderRow("Payment Due Day Second Alert", "SecondRemindDueDay", "EnableSecondDueDayAlert"));

            var scrollView = new ScrollView { Content = form };
            rootGrid.Children.Add(scrollView);

            var activityIndicator = new ActivityIndicator
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsInitializing");
            activityIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsInitializing");
            rootGrid.Children.Add(activityIndicator);

            var adControl = new AdControlView();
            Grid.SetRow(adControl, 1);
            rootGrid.Children.Add(adControl);

            Content = rootGrid;
        }

        /// <summary>
        /// Checks the page dictionary, then the application's, whose indexer throws when the key is
        /// in neither; callers cast the result to Color or IValueConverter.
        /// </summary>
        private object FindResource(string key)
        {
            object value;
            // Resources is assigned at the start of InitializeComponent, so the null check only
            // matters for a call made before that.
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }

        private static Color GetScanButtonBackground()
        {
            // Android gets a transparent scan button background, and other platforms keep
            // Color.Default.
            return Device.RuntimePlatform == Device.Android ? Color.Transparent : Color.Default;
        }

        /// <summary>
        /// Columns of 1* and 1.5* split the width 2 to 3, so a 250-wide row gives the label 100 and
        /// the control 150.
        /// </summary>
        private Grid CreateFieldGrid(string labelText)
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) });

            var label = new Label
            {
                Text = labelText,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                TextColor = (Color)FindResource("DarkTextColor"),
                FontSize = 14
            };
            Grid.SetColumn(label, 0);
            grid.Children.Add(label);
            return grid;
        }

        private ExtendedEntry CreateEntry(string path, string placeholder)
        {
            var entry = new ExtendedEntry();
            entry.SetValue(ExtendedEntry.HasBorderProperty, false);
            Grid.SetColumn(entry, 1);
            // Entry.Text binds two-way by default, so typed text flows back to the bound property.
            entry.SetBinding(Entry.TextProperty, path);
            entry.Placeholder = placeholder;
            return entry;
        }

        private Grid CreateEntryRow(string labelText, string path, string placeholder)
        {
            var row = CreateFieldGrid(labelText);
            row.Children.Add(CreateEntry(path, placeholder));
            return row;
        }

        /// <summary>
        /// A null text, as used before the alert rows, gives a plain coloured band with no caption.
        /// </summary>
        private Grid CreateHeader(string text)
        {
            var header = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 50,
                BackgroundColor = (Color)FindResource("PrimaryAccentColor"),
                Margin = new Thickness(0, 10, 0, 0)
            };
            header.Children.Add(new Label
            {
                Text = text,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                TextColor = (Color)FindResource("PrimaryHeaderTextColor"),
                Margin = new Thickness(10, 0, 0, 0)
            });
            return header;
        }

        /// <summary>
        /// Both children share the grid's single cell, so the 1-high white BoxView, aligned to the
        /// end, sits along the bottom of the view.
        /// </summary>
        private static Grid CreateUnderlined(View view)
        {
            var holder = new Grid();
            holder.Children.Add(view);
            holder.Children.Add(new BoxView
            {
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.End,
                Color = Color.White
            });
            return holder;
        }

        /// <summary>
        /// Offers days 1 to 31 for every month, and the selected int flows to path.
        /// </summary>
        private Grid CreateDayPickerRow(string labelText, string path)
        {
            var row = CreateFieldGrid(labelText);
            var picker = new ExtendedPicker { WidthRequest = 40 };
            picker.SetBinding(Picker.SelectedItemProperty, path);
            picker.ItemsSource = Enumerable.Range(1, 31).ToArray();
            var holder = CreateUnderlined(picker);
            Grid.SetColumn(holder, 1);
            // Start alignment with a width of 40 keeps the underline as narrow as the picker
            // instead of spreading across column 1.
            holder.WidthRequest = 40;
            holder.HorizontalOptions = LayoutOptions.Start;
            row.Children.Add(holder);
            return row;
        }

        /// <summary>
        /// Each of the three images passes its own colour as the converter parameter, so the
        /// converter sees both the bound CardColorType and the colour of this image.
        /// </summary>
        private Image CreateColorImage(CardColorType colorType, LayoutOptions horizontalOptions)
        {
            var image = new Image
            {
                Aspect = Aspect.AspectFit,
                HorizontalOptions = horizontalOptions
            };
            // The parameter is fixed per image, while the command arrives by binding, so a tap
            // sends this colour to CardColorChangedCommand.
            var tap = new TapGestureRecognizer { CommandParameter = colorType };
            tap.SetBinding(TapGestureRecognizer.CommandProperty, "CardColorChangedCommand");
            image.GestureRecognizers.Add(tap);

            var source = new FileImageSource();
            source.SetBinding(FileImageSource.FileProperty, new Binding(
                "CardColorType",
                converter: (IValueConverter)FindResource("CardColorTypeToImageConverter"),
                converterParameter: colorType));
            image.Source = source;
            return image;
        }

        private Grid CreateReminderRow(string labelText, string dayPath, string enabledPath)
        {
            var row = CreateFieldGrid(labelText);
            var panel = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetColumn(panel, 1);

            var dayPanel = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var dayPicker = new ExtendedPicker { WidthRequest = 30 };
            dayPicker.SetBinding(Picker.SelectedItemProperty, dayPath);
            dayPicker.HorizontalOptions = LayoutOptions.Start;
            dayPicker.VerticalOptions = LayoutOptions.EndAndExpand;
            // The offered lead times are 1, 2, 4 or 7 days.
            dayPicker.ItemsSource = new[] { 1, 2, 4, 7 };
            dayPanel.Children.Add(CreateUnderlined(dayPicker));
            dayPanel.Children.Add(new Label
            {
                Text = "days before",
                TextColor = (Color)FindResource("PrimaryTextColor"),
                Margin = new Thickness(5, 0, 5, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
                FontSize = 14
            });
            panel.Children.Add(dayPanel);

            var toggle = new Switch { HorizontalOptions = LayoutOptions.End };
            // The switch binds to its own path apart from the day picker, so a day can be chosen
            // while the alert is off.
            toggle.SetBinding(Switch.IsToggledProperty, enabledPath);
            toggle.OnColor = (Color)FindResource("LightPrimaryAccentColor");
            panel.Children.Add(toggle);

            row.Children.Add(panel);
            return row;
        }
    }
}
