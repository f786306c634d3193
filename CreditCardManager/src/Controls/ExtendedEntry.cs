/*
 * Adds a bindable HasBorder flag to Entry that reads true unless XAML, a style or a binding sets
 * it to false.
 */
using Xamarin.Forms;

namespace CreditCardManager.Controls
{
    public class ExtendedEntry : Entry
    {
        public static readonly BindableProperty HasBorderProperty =
            BindableProperty.Create(nameof(HasBorder), typeof(bool), typeof(ExtendedEntry), true);

        public bool HasBorder
        {
            get => (bool)GetValue(HasBorderProperty);
            set => SetValue(HasBorderProperty, value);
        }
    }
}
