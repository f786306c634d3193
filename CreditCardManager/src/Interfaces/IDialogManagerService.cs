/*
 * Shows alert dialogs; with accept and cancel it yields a bool for the choice, with cancel alone
 * it only awaits closing.
 */
using System.Threading.Tasks;

namespace CreditCardManager.Interfaces
{
    public interface IDialogManagerService
    {
        Task<bool> DisplayAlertAsync(string title, string message, string accept, string cancel);

        Task DisplayAlertAsync(string title, string message, string cancel);
    }
}
