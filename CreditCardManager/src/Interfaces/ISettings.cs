/*
 * Typed access to the stored settings whose keys SettingTypes names; changes are persisted only by
 * awaiting SaveSettings.
 */
using System.Threading.Tasks;

namespace CreditCardManager.Interfaces
{
    public interface ISettings
    {
        int Alert { get; set; }
        int SecondAlert { get; set; }
        string Alerts { get; set; }
        bool IsAdFree { get; set; }
        bool FingerprintEnroll { get; set; }
        bool UsePin { get; set; }
        string Pin { get; set; }
        bool IsExportEnabled { get; set; }

        Task SaveSettings();
    }
}
