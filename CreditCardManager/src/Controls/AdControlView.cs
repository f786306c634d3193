/*
 * A Forms view whose only added state is a bindable AdUnitId string, empty by default, that can be
 * set from XAML or a binding.
 */
using Xamarin.Forms;

namespace CreditCardManager.Controls
{
    public class AdControlView : View
    {
        public static readonly BindableProperty AdUnitIdProperty =
            BindableProperty.Create(nameof(AdUnitId), typeof(string), typeof(AdControlView), string.Empty);

        public string AdUnitId
        {
            get => (string)GetValue(AdUnitIdProperty);
            set => SetValue(AdUnitIdProperty, value);
        }
    }
}
