/*
 * Reminder alarms are turned into visible notifications here, and the whole schedule is rebuilt
 * after a device restart. On a boot-style broadcast it reads the saved alerts from alarms.json and
 * schedules every alert date through LocalNotificationService. On any other broadcast it treats
 * the intent as a fired alarm and rebuilds the notification from the XML extra that
 * LocalNotificationService attached. It posts that notification, then looks up the matching alert
 * in the same file and schedules that alert's next date under the same id. Both paths depend on
 * the JSON file holding a list of Alert objects.
 */
using Android.App;
using Android.Content;
using Android.OS;
using CreditCardManager.Database.Models;
using CreditCardManager.Droid.Services;
using CreditCardManager.Infrastructure;
using CreditCardManager.Interfaces;
using CreditCardManager.Services;
using Newtonsoft.Json;
using Plugin.LocalNotifications;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace CreditCardManager.Droid
{
    [BroadcastReceiver(Enabled = true, Name = "com.midanex.creditcardmanager.ScheduledAlarmHandler", Exported = false, DirectBootAware = true)]
    [IntentFilter(new[] { "android.intent.action.BOOT_COMPLETED", "com.midanex.notification.alert" }, Categories = new[] { Intent.CategoryDefault })]
    public class ScheduledAlarmHandler : BroadcastReceiver
    {
        // LocalNotificationService stores the serialized notification under this key, so both
        // sides must use the same string.
        public const string LocalNotificationKey = "LocalNotification";

        public override void OnReceive(Context context, Intent intent)
        {
            CreditCardService creditCardService = new CreditCardService();
            LocalNotificationService localNotificationService = new LocalNotificationService();

            HelperService helperService = new HelperService();
            // Both branches read this one file in the folder that GetDatabasePath returns.
            string fullName = Path.Combine(helperService.GetDatabasePath(), "alarms.json");

            IEnumerable<Alert> alerts;

            // Alarms set through AlarmManager are cleared when the device restarts, so any
            // boot-style action reschedules everything. Every other action, including the custom
            // alert action set by CreateIntent, takes the fired-alarm path.
            if (intent.Action.Equals("android.intent.action.BOOT_COMPLETED") || intent.Action.Equals("android.intent.action.LOCKED_BOOT_COMPLETED")
                || intent.Action.Equals("android.intent.action.USER_INITIALIZE") || intent.Action.Equals("android.intent.action.QUICKBOOT_POWERON")
                || intent.Action.Equals("com.htc.intent.action.QUICKBOOT_POWERON") || intent.Action.Equals("android.intent.action.REBOOT"))
            {
                // With no saved alerts there is nothing to restore.
                if (!File.Exists(fullName)) { return; }

                alerts = Enumerable.Empty<Alert>();

                using (StreamReader reader = new StreamReader(fullName, true))
                {
                    string content = reader.ReadToEnd();

                    alerts = JsonConvert.DeserializeObject<List<Alert>>(content);
                }

                foreach (var alert in alerts)
                {
                    // Each returned pair's key becomes the alarm's request code and notification
                    // id, so alert dates with different keys don't replace one another.
                    List<KeyValuePair<int, System.DateTime>> dates = creditCardService.GetAlertDates(alert.ToSetting());
                    foreach (var item in dates)
                    {
                        localNotificationService.LocalNotification(creditCardService.AlertTitle,
                        creditCardService.GetAlertBody(alert.ToSetting()), item.Key, item.Value, RepeatType.None);
                    }
                }
            }
            else
            {
                // The XML here was written by SerializeNotification when the alarm was scheduled.
                var notificationString = intent.GetStringExtra(LocalNotificationKey);
                Plugin.LocalNotifications.LocalNotification notification = DeserializeNotification(notificationString);

                // The notification is posted before the file is read, so it still appears when no
                // alerts file exists.
                Show(notification.Title, notification.Body, notification.IconId, notification.Id);

                if (!File.Exists(fullName)) return;

                alerts = Enumerable.Empty<Alert>();

                using (StreamReader reader = new StreamReader(fullName, true))
                {
                    string content = reader.ReadToEnd();

                    alerts = JsonConvert.DeserializeObject<List<Alert>>(content);
                }

                foreach (var alert in alerts)
                {
                    // An alarm for either reminder of an alert is matched, whether it uses the
                    // alert's own Id or that Id offset by SecondAlertId. Each match is rescheduled
                    // under the id that fired.
                    if (alert.Id == notification.Id || alert.Id + creditCardService.SecondAlertId == notification.Id)
                    {
                        List<KeyValuePair<int, System.DateTime>> dates = creditCardService.GetAlertDates(alert.ToSetting());
                        // First throws if GetAlertDates returns no pair whose key equals the fired
                        // id. Scheduling under the same id replaces the alarm that just fired.
                        localNotificationService.LocalNotification(notification.Title,
                            notification.Body, notification.Id, dates.First(r => r.Key == notification.Id).Value,
                            RepeatType.None);
                    }
                }
            }
        }

        // A later Notify with the same id replaces this notification, and
        // LocalNotificationService.Cancel(id) removes it.
        public void Show(string title, string body, int iconId, int id = 0)
        {
            Notification.Builder builder = new Notification.Builder(global::Android.App.Application.Context);
            builder.SetContentTitle(title);
            builder.SetContentText(body);
            builder.SetAutoCancel(true);
            builder.SetSmallIcon(iconId);

            NotificationManager notificationManager =
                global::Android.App.Application.Context.GetSystemService(global::Android.Content.Context.NotificationService)
                    as NotificationManager;

            // From Android 8.0 a notification needs a channel, or it is not shown. Creating a
            // channel that already exists leaves it unchanged, so repeating this on every call is
            // harmless.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                string notificationChannelId = global::Android.App.Application.Context.PackageName + ".general";

                var notificationChannel = new NotificationChannel(notificationChannelId, "General", NotificationImportance.Default);
                notificationManager.CreateNotificationChannel(notificationChannel);

                builder.SetChannelId(notificationChannelId);
            }

            // Tapping the notification opens the app's launcher activity in a new task that
            // replaces any existing one.
            Intent launcherIntent = LocalNotificationService.GetLauncherActivity();

            launcherIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);

            var stackBuilder = Android.Support.V4.App.TaskStackBuilder.Create(global::Android.App.Application.Context);
            stackBuilder.AddNextIntent(launcherIntent);
            PendingIntent pendingIntent =
                stackBuilder.GetPendingIntent(0, (int)PendingIntentFlags.UpdateCurrent);

            builder.SetContentIntent(pendingIntent);

            // Fixes issues with vibration and sound
            builder.SetPriority((int)NotificationPriority.Max);

            notificationManager.Notify(id, builder.Build());
        }

        // DTDs are prohibited and there is no resolver, so parsing the XML never fetches external
        // entities.
        Plugin.LocalNotifications.LocalNotification DeserializeNotification(string notificationString)
        {
            var serializer = new XmlSerializer(typeof(Plugin.LocalNotifications.LocalNotification));

            using (var reader = new StringReader(notificationString))
            using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                var notification = (Plugin.LocalNotifications.LocalNotification)serializer.Deserialize(xmlReader);
                return notification;
            }
        }
    }
}
