/*
 * Maps an expense type name to a fixed colour for one-way bindings. Each listed name has its own
 * hex colour, and any other value falls back to white.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace CreditCardManager.Converters
{
    /// <summary>
    /// Gives each expense type, by the name ICreditCardService.GetExpenseTypes shows for it, its colour.
    /// </summary>
    public class ExpenseToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Casting with as turns null or a non-string into null, which falls to white like any
            // unlisted name. Matching is exact and case-sensitive, so "food" gives white.
            switch (value as string)
            {
                case "Other": return Color.FromHex("#9E9E9E");
                case "Clothing": return Color.FromHex("#EA385A");
                case "Food": return Color.FromHex("#67E7E5");
                case "Entertainment": return Color.FromHex("#F5A623");
                case "Transport": return Color.FromHex("#4A90E2");
                case "Travel": return Color.FromHex("#7ED321");
                case "Utilities": return Color.FromHex("#BD10E0");
                case "Healthcare": return Color.FromHex("#50E3C2");
                case "Education": return Color.FromHex("#F8E71C");
                case "Loan": return Color.FromHex("#8B572A");
                default: return Color.White;
            }
        }

        /// <summary>
        /// Only one-way bindings work; converting back to the source throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
