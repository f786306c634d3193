/*
 * A PIN pad: a row of dots for the digits entered and a keypad of PinItemView keys. When PinLength
 * digits are in, Validator decides: on success the Success event and SuccessCommand run (and the
 * digits are cleared when ClearAfterSuccess), otherwise ErrorCommand runs and the digits are cleared.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace FormsPinView.Core
{
    /// <summary>
    /// Keeps the entered digits in a private list that only OnKey and Clear change, and each change
    /// calls ShowDots so the dot label follows the count.
    /// </summary>
    public class PinView : ContentView
    {
        /// <summary>
        /// OnKey compares against this string, which is also the key's label and command parameter,
        /// so any other key text counts as a digit.
        /// </summary>
        public const string BackspaceKey = "⌫";

        /// <summary>
        /// Setting PinLength redraws the dots at once; keeping the default of 4 fires no callback,
        /// so the constructor calls ShowDots itself.
        /// </summary>
        public static readonly BindableProperty PinLengthProperty =
            BindableProperty.Create(nameof(PinLength), typeof(int), typeof(PinView), 4, propertyChanged: (b, o, n) => ((PinView)b).ShowDots());

        /// <summary>
        /// Gets the entered digits; a null validator makes the check fail, since OnKey tests the
        /// result against true.
        /// </summary>
        public static readonly BindableProperty ValidatorProperty =
            BindableProperty.Create(nameof(Validator), typeof(Func<IList<char>, bool>), typeof(PinView), null);

        public static readonly BindableProperty ClearAfterSuccessProperty =
            BindableProperty.Create(nameof(ClearAfterSuccess), typeof(bool), typeof(PinView), true);

        public static readonly BindableProperty ErrorCommandProperty =
            BindableProperty.Create(nameof(ErrorCommand), typeof(ICommand), typeof(PinView), null);

        public static readonly BindableProperty SuccessCommandProperty =
            BindableProperty.Create(nameof(SuccessCommand), typeof(ICommand), typeof(PinView), null);

        readonly List<char> digits = new List<char>();
        readonly Label dots = new Label { HorizontalTextAlignment = TextAlignment.Center, FontSize = 28, TextColor = Color.Black };

        public PinView()
        {
            var keys = new Grid { RowSpacing = 10, ColumnSpacing = 10 };
            // Twelve cells in reading order of a 4x3 grid, and the null at index 9 leaves row 3,
            // column 0 empty; for example "0" at index 10 goes to row 10/3 = 3, column 10%3 = 1.
            var labels = new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", null, "0", BackspaceKey };
            var keyCommand = new Command<string>(OnKey);
            for (int i = 0; i < labels.Length; i++)
            {
                if (labels[i] == null)
                    continue;
                var key = new PinItemView { Text = labels[i], Command = keyCommand, CommandParameter = labels[i], WidthRequest = 66, HeightRequest = 66 };
                Grid.SetRow(key, i / 3);
                Grid.SetColumn(key, i % 3);
                keys.Children.Add(key);
            }

            var layout = new StackLayout { Spacing = 20 };
            layout.Children.Add(dots);
            layout.Children.Add(keys);
            Content = layout;
            ShowDots();
        }

        public event EventHandler Success;

        public int PinLength
        {
            get => (int)GetValue(PinLengthProperty);
            set => SetValue(PinLengthProperty, value);
        }

        public Func<IList<char>, bool> Validator
        {
            get => (Func<IList<char>, bool>)GetValue(ValidatorProperty);
            set => SetValue(ValidatorProperty, value);
        }

        public bool ClearAfterSuccess
        {
            get => (bool)GetValue(ClearAfterSuccessProperty);
            set => SetValue(ClearAfterSuccessProperty, value);
        }

        public ICommand ErrorCommand
        {
            get => (ICommand)GetValue(ErrorCommandProperty);
            set => SetValue(ErrorCommandProperty, value);
        }

        public ICommand SuccessCommand
        {
            get => (ICommand)GetValue(SuccessCommandProperty);
            set => SetValue(SuccessCommandProperty, value);
        }

        void OnKey(string key)
        {
            if (key == BackspaceKey)
            {
                if (digits.Count > 0)
                    digits.RemoveAt(digits.Count - 1);
                ShowDots();
                return;
            }

            // Extra digits are ignored once the PIN is full, which happens after a success with
            // ClearAfterSuccess false, until Backspace removes one.
            if (digits.Count >= PinLength)
                return;
            // Each key label is one character, so its first char is the digit.
            digits.Add(key[0]);
            ShowDots();
            if (digits.Count < PinLength)
                return;

            // AsReadOnly wraps the live list, which Clear empties afterwards, so a validator that
            // keeps the list later sees it changed.
            if (Validator?.Invoke(digits.AsReadOnly()) == true)
            {
                // The event runs first, then SuccessCommand, then the optional clear, so the
                // digits are still present for both.
                Success?.Invoke(this, EventArgs.Empty);
                SuccessCommand?.Execute(null);
                if (ClearAfterSuccess)
                    Clear();
            }
            else
            {
                // A failed check always resets the digits, whatever ClearAfterSuccess says.
                ErrorCommand?.Execute(null);
                Clear();
            }
        }

        void Clear()
        {
            digits.Clear();
            ShowDots();
        }

        /// <summary>
        /// Filled dots for entered digits and hollow ones for the rest, so length 4 with 1 digit
        /// gives ●○○○; Math.Max keeps the hollow count from going negative when PinLength drops
        /// below the digits held.
        /// </summary>
        void ShowDots() => dots.Text = new string('●', digits.Count) + new string('○', Math.Max(0, PinLength - digits.Count));
    }
}
