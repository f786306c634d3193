/*
 * Adds four bindable settings to ViewCell: whether selection is suppressed, the colour used when
 * selected, whether a disclosure mark shows, and a background colour. The cell only stores these
 * values, so they can be set or bound from XAML. It does nothing else with them.
 */
using Xamarin.Forms;

namespace CreditCardManager.Controls
{
    public class ExtendedViewCell : ViewCell
    {
        /// <summary>
        /// Defaults are selection allowed, both colours Color.Default and disclosure shown, so a
        /// cell that sets none of them reads these values.
        /// </summary>
        public static readonly BindableProperty NoSelectionProperty =
            BindableProperty.Create(nameof(NoSelection), typeof(bool), typeof(ExtendedViewCell), false);

        public static readonly BindableProperty SelectedBackgroundColorProperty =
            BindableProperty.Create(nameof(SelectedBackgroundColor), typeof(Color), typeof(ExtendedViewCell), Color.Default);

        public static readonly BindableProperty ShowDisclousureProperty =
            BindableProperty.Create(nameof(ShowDisclousure), typeof(bool), typeof(ExtendedViewCell), true);

        public static readonly BindableProperty BackgroundColorProperty =
            BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(ExtendedViewCell), Color.Default);

        public bool NoSelection
        {
            get => (bool)GetValue(NoSelectionProperty);
            set => SetValue(NoSelectionProperty, value);
        }

        public Color SelectedBackgroundColor
        {
            get => (Color)GetValue(SelectedBackgroundColorProperty);
            set => SetValue(SelectedBackgroundColorProperty, value);
        }

        public bool ShowDisclousure
        {
            get => (bool)GetValue(ShowDisclousureProperty);
            set => SetValue(ShowDisclousureProperty, value);
        }

        public Color BackgroundColor
        {
            get => (Color)GetValue(BackgroundColorProperty);
            set => SetValue(BackgroundColorProperty, value);
        }
    }
}
