/*
 * Exposes three bindable properties for one keypad key, each CLR wrapper reading and writing its
 * BindableProperty, so Text, Command and CommandParameter can be set from bindings as well as from
 * code; all three default to null.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace FormsPinView.Core
{
    /// <summary>
    /// One key of the PIN pad; the platform renderer draws it and runs Command on a click.
    /// </summary>
    public class PinItemView : View
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(PinItemView), null);

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(PinItemView), null);

        /// <summary>
        /// PinView sets this to the key's label, the same string it puts in Text.
        /// </summary>
        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(PinItemView), null);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }
    }
}
