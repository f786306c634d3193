/*
 * Adds a bindable BorderColor to DatePicker that stays Color.Default until set, so XAML, styles or
 * bindings can give each picker its own border colour.
 */
using Xamarin.Forms;

namespace CreditCardManager.Controls
{
    public class ExtendedDatePicker : DatePicker
    {
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(ExtendedDatePicker), Color.Default);

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }
    }
}
