/*
 * Holds the same two public, mutable permission-name lists as the Android Constants class, under
 * the iOS namespace.
 */
using System.Collections.Generic;

namespace CreditCardManager.iOS
{
    public static class Constants
    {
        public static List<string> iOSPermissions = new List<string>() { "camera", "photos", "audio", "location" };
        public static List<string> AndroidPermissions = new List<string>() { "camera", "read_external_storage", "write_external_storage", "record_audio", "fine_location", "read_phone_state" };
    }
}
