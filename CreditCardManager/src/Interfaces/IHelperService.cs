/*
 * Helpers for the database file path, screen width, and writing CSV text to a named file.
 */
using System.Threading.Tasks;

namespace CreditCardManager.Interfaces
{
    public interface IHelperService
    {
        string GetDatabasePath();

        double GetScreenWidth();

        Task<string> SaveFile(string csv, string fileName);
    }
}
