/*
 * Implements ISettings over Application.Current.Properties: each getter reads its key through Get
 * and falls back to a default when the key is missing or holds another type, and each setter only
 * writes the in-memory dictionary. Nothing is persisted until SaveSettings calls
 * SavePropertiesAsync, so callers await it after changing values.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CreditCardManager.Infrastructure;
using CreditCardManager.Interfaces;

namespace CreditCardManager.Services
{
    /// <summary>
    /// Keeps the settings in Application.Properties under their SettingTypes keys.
    /// </summary>
    public class AppSettings : ISettings
    {
        /// <summary>
        /// Looked up on every access, so Application.Current must be set before any setting is read
        /// or written.
        /// </summary>
        private static IDictionary<string, object> Properties => Xamarin.Forms.Application.Current.Properties;

        public int Alert { get => Get(SettingTypes.Alert, 0); set => Properties[SettingTypes.Alert] = value; }

        public int SecondAlert { get => Get(SettingTypes.SecondAlert, 0); set => Properties[SettingTypes.SecondAlert] = value; }

        public string Alerts { get => Get<string>(SettingTypes.Alerts, null); set => Properties[SettingTypes.Alerts] = value; }

        public bool IsAdFree { get => Get(SettingTypes.IsAdFree, false); set => Properties[SettingTypes.IsAdFree] = value; }

        public bool FingerprintEnroll { get => Get(SettingTypes.FingerprintEnroll, false); set => Properties[SettingTypes.FingerprintEnroll] = value; }

        public bool UsePin { get => Get(SettingTypes.UsePin, false); set => Properties[SettingTypes.UsePin] = value; }

        public string Pin { get => Get<string>(SettingTypes.Pin, null); set => Properties[SettingTypes.Pin] = value; }

        public bool IsExportEnabled { get => Get(SettingTypes.IsExportEnabled, false); set => Properties[SettingTypes.IsExportEnabled] = value; }

        public Task SaveSettings()
        {
            return Xamarin.Forms.Application.Current.SavePropertiesAsync();
        }

        private static T Get<T>(string key, T defaultValue)
        {
            // A stored null also fails the type test; for example, a string under the UsePin key
            // fails "is bool", so UsePin reads false.
            return Properties.TryGetValue(key, out var value) && value is T typed ? typed : defaultValue;
        }
    }
}
