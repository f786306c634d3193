/*
 * Reminders are scheduled and cancelled with one-shot AlarmManager alarms. LocalNotification
 * serializes the notification to XML and attaches it to a broadcast intent aimed at
 * ScheduledAlarmHandler, which shows it when the alarm fires. The id is used as the PendingIntent
 * request code, so each id has at most one pending alarm. Scheduling the same id again replaces
 * that alarm, and Cancel needs the same id to find it.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using CreditCardManager.Infrastructure;
using CreditCardManager.Interfaces;
using Plugin.LocalNotifications;
using System;
using System.IO;
using System.Xml.Serialization;

namespace CreditCardManager.Droid.Services
{
    public class LocalNotificationService : ILocalNotificationService
    {
        internal string _randomNumber;
        private readonly DateTime _jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private int _notificationIconId { get; set; }

        public void Cancel(int id)
        {
            Intent intent = CreateIntent(id);

            // With the same request code and an equivalent intent, this resolves to the scheduled
            // PendingIntent, so AlarmManager can match and cancel it. A notification already shown
            // with this id is removed too.
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(Android.App.Application.Context, id, intent, PendingIntentFlags.CancelCurrent);

            AlarmManager alarmManager = GetAlarmManager();
            alarmManager.Cancel(pendingIntent);

            var notificationManager = NotificationManagerCompat.From(Android.App.Application.Context);
            notificationManager.Cancel(id);
        }

        public void LocalNotification(string title, string body, int id, DateTime notifyTime, RepeatType repeatType)
        {
            Intent intent = CreateIntent(id);

            LocalNotification notification = new LocalNotification();
            notification.Title = title;
            notification.Body = body;
            notification.Id = id;
            notification.NotifyTime = notifyTime;
            // ScheduledAlarmHandler passes this stored resource id to SetSmallIcon.
            notification.IconId = Resource.Drawable.bell;


            string serializedNotification = SerializeNotification(notification);
            intent.PutExtra(ScheduledAlarmHandler.LocalNotificationKey, serializedNotification);


            PendingIntent pendingIntent = PendingIntent.GetBroadcast(Android.App.Application.Context, id, intent, PendingIntentFlags.CancelCurrent);

            long triggerTime = NotifyTimeInMilliseconds(notification.NotifyTime);

            AlarmManager alarmManager = GetAlarmManager();
            // RtcWakeup takes milliseconds since the Unix epoch in UTC and wakes the device when
            // the alarm fires.
            alarmManager.Set(AlarmType.RtcWakeup, triggerTime, pendingIntent);
        }

        public static Intent GetLauncherActivity()
        {
            var packageName = global::Android.App.Application.Context.PackageName;
            return global::Android.App.Application.Context.PackageManager.GetLaunchIntentForPackage(packageName);
        }

        private Intent CreateIntent(int id)
        {
            // All alarm intents share this component and action, so alarms differ only by their
            // request code.
            return new Intent(Android.App.Application.Context, typeof(ScheduledAlarmHandler))
                .SetAction("com.midanex.notification.alert");
        }

        private AlarmManager GetAlarmManager()
        {
            AlarmManager alarmManager =
                global::Android.App.Application.Context.GetSystemService(Context.AlarmService) as AlarmManager;
            return alarmManager;
        }

        private string SerializeNotification(LocalNotification notification)
        {
            var xmlSerializer = new XmlSerializer(notification.GetType());

            using (var sr = new StringWriter())
            {
                xmlSerializer.Serialize(sr, notification);
                return sr.ToString();
            }
        }

        /// <summary>
        /// Converts the time to UTC, subtracts the 1970 epoch offset in seconds, then converts
        /// ticks to milliseconds. For example, 1970-01-01 00:00:01 UTC gives 1000. ConvertTimeToUtc
        /// treats a time of Unspecified kind as local.
        /// </summary>
        private long NotifyTimeInMilliseconds(DateTime notifyTime)
        {
            DateTime utcTime = System.TimeZoneInfo.ConvertTimeToUtc(notifyTime);
            double epochDiff = (_jan1st1970 - DateTime.MinValue).TotalSeconds;
            long utcAlarmTimeInMillis = utcTime.AddSeconds(-epochDiff).Ticks / TimeSpan.TicksPerMillisecond;
            return utcAlarmTimeInMillis;
        }
    }
}
