/*
 * Sets the detail page, awaitably, or resets the app's main page.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CreditCardManager.Interfaces
{
    public interface INavigationService
    {
        Task SetDetailPage(Page page);

        void SetMainPage();
    }
}
