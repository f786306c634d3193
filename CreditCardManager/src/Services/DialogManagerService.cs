/*
 * Shows modal alerts on the current Application.MainPage, which must be set before either method
 * is called.
 */
using CreditCardManager.Interfaces;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CreditCardManager.Services
{
    public class DialogManagerService : IDialogManagerService
    {
        /// <summary>
        /// True when the accept button is pressed, false for cancel.
        /// </summary>
        public async Task<bool> DisplayAlertAsync(string title, string message, string accept, string cancel)
        {
            var result = await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(title, message, accept, cancel);
            return result;
        }

        public async Task DisplayAlertAsync(string title, string message, string cancel)
        {
            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(title, message, cancel);
        }
    }
}
