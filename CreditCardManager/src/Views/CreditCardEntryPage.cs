using CreditCardManager.Models;
using Xamarin.Forms;

namespace CreditCardManager.Views
{
    /// <summary>
    /// The camera scan page; its platform renderer opens the card scanner with this configuration.
    /// </summary>
    public class CreditCardEntryPage : ContentPage
    {
        public CardIOConfig cardIOConfig;

        public CreditCardEntryPage(CardIOConfig config)
        {
            cardIOConfig = config;
        }
    }
}
