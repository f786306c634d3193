/*
 * String keys for each stored setting, one per ISettings property and spelled like it, so every
 * read and write of a setting uses the same key.
 */
namespace CreditCardManager.Infrastructure
{
    public static class SettingTypes
    {
        public const string IsAdFree = "IsAdFree";
        public const string Alert = "Alert";
        public const string SecondAlert = "SecondAlert";
        public const string Alerts = "Alerts";
        public const string FingerprintEnroll = "FingerprintEnroll";
        public const string UsePin = "UsePin";
        public const string Pin = "Pin";
        public const string IsExportEnabled = "IsExportEnabled";
    }
}
