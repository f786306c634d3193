using System;
using System.Globalization;
using CreditCardManager.Infrastructure;
using Xamarin.Forms;

namespace CreditCardManager.Converters
{
    /// <summary>
    /// Gives the swatch image of the colour in the parameter, the checked one when it is the bound colour.
    /// </summary>
    public class CardColorTypeToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var swatch = (CardColorType)parameter;
            var name = swatch == CardColorType.Pink ? "pinkrect" : swatch == CardColorType.Gray ? "greyrect" : "bluerect";

            return value is CardColorType chosen && chosen == swatch ? name + "check.png" : name + ".png";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
