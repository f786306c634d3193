/*
 * Covers payment due-day reminders: saving, editing, deleting or rebooting leads to alarms in the
 * emulated AlarmManager. Each card's first alert is keyed by its settings Id, and its second by Id
 * + 10000. The alerts are also written to alarms.json in the data folder, so they can be set again
 * after an alarm fires or the device reboots. ExpectedAlert restates the date rule so the
 * scheduled times can be checked against it. The last tests call CreditCardService and the
 * notification service directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Android.App;
using CommonServiceLocator;
using CreditCardManager.Database.Models;
using CreditCardManager.Droid;
using CreditCardManager.Droid.Services;
using CreditCardManager.Infrastructure;
using CreditCardManager.Interfaces;
using CreditCardManager.Services;
using Newtonsoft.Json;
using Plugin.LocalNotifications;
using Xunit;

namespace CreditCardManager.Tests
{
    public class ReminderTests
    {
        const string Title = "Payment Due Day Reminder";
        const string VisaBody = "Visa Gold payment due date is on 25th";

        /// <summary>
        /// Visa Gold is due on the 25th, with alerts two days and one day before, which gives the
        /// two alarms the tests look for.
        /// </summary>
        static void AddVisa(AppHost app) =>
            app.AddCard("Visa Gold", paymentDueDay: 25, alert: true, alertDays: 2, secondAlert: true, secondAlertDays: 1);

        /// <summary>
        /// Single() means exactly one card's alert settings are saved when this is called.
        /// </summary>
        static Settings SavedSettings() => new CreditCardService().GetAlerts(new HelperService()).Single();

        static List<Alert> AlertsFile(AppHost app) =>
            JsonConvert.DeserializeObject<List<Alert>>(File.ReadAllText(Path.Combine(app.DataFolder, "alarms.json")));

        /// <summary>
        /// For a Local or Unspecified DateTime, the DateTimeOffset constructor applies the local
        /// offset, so this gives UTC milliseconds for a local wall-clock time.
        /// </summary>
        static long Millis(DateTime local) => new DateTimeOffset(local).ToUnixTimeMilliseconds();

        /// <summary>
        /// The notification travels as XML in the intent's string extra, so reading it back shows
        /// the title and body the alarm will post.
        /// </summary>
        static LocalNotification Payload(PendingIntent operation) => (LocalNotification)new XmlSerializer(typeof(LocalNotification))
            .Deserialize(new StringReader(operation.Intent.GetStringExtra(ScheduledAlarmHandler.LocalNotificationKey)));

        /// <summary>The rule: 09:00 on the due day's date of this month if still ahead, else of next month (a day past the month's end falls to its last day), less the days before; an alert date already past goes a month on.</summary>
        static DateTime ExpectedAlert(int dueDay, int daysBefore)
        {
            // Example: at 24 Jan 10:00 with due day 25 and 2 days before, 25 > 24 keeps January.
            // Due is 25 Jan 09:00 and the alert is 23 Jan 09:00, which is past, so 23 Feb 09:00 is
            // returned.
            var now = DateTime.Now;
            // The due day must be strictly after today, so on the due day itself the next month is
            // used.
            var month = dueDay > now.Day ? now : now.AddMonths(1);
            // A due day of 31 in February becomes the 28th or 29th.
            var due = new DateTime(month.Year, month.Month, Math.Min(dueDay, DateTime.DaysInMonth(month.Year, month.Month)), 9, 0, 0);
            var alert = due.AddDays(-daysBefore);
            return alert < now ? alert.AddMonths(1) : alert;
        }

        [Fact]
        public void SavingANewCardSchedulesBothRemindersAtNineOnTheirDays()
        {
            using var app = new AppHost();
            AddVisa(app);

            var id = SavedSettings().Id;
            var alarms = app.System.AlarmManager.Alarms;
            // The first alert's alarm is keyed by the settings Id and the second by Id + 10000,
            // and the expected order is the first then the second.
            Assert.Equal(new[] { id, id + 10000 }, alarms.Keys);
            Assert.Equal(Millis(ExpectedAlert(25, 2)), alarms[id].TriggerAtMillis);
            Assert.Equal(Millis(ExpectedAlert(25, 1)), alarms[id + 10000].TriggerAtMillis);
            Assert.All(alarms.Values, a => Assert.Equal((Title, VisaBody), (Payload(a.Operation).Title, Payload(a.Operation).Body)));
        }

        [Fact]
        public void AFiredAlarmPostsItsNotificationAndIsSetAgainFromTheAlertsFile()
        {
            using var app = new AppHost();
            AddVisa(app);
            // Takes the earliest of the two alarms, so moving the clock past it fires that one
            // alone.
            var first = app.System.AlarmManager.Alarms.OrderBy(a => a.Value.TriggerAtMillis).First();

            // One minute past the trigger is enough for the emulated clock to fire the alarm.
            app.System.MoveClockTo(DateTimeOffset.FromUnixTimeMilliseconds(first.Value.TriggerAtMillis).AddMinutes(1));

            var shown = Assert.Single(app.System.NotificationManager.Shown);
            // The posted notification uses the alarm's key as its id, and the alarm's stored title
            // and body.
            Assert.Equal((first.Key, Title, VisaBody), (shown.Key, shown.Value.Title, shown.Value.Text));
            // The alarm must be set again for the next date the service computes, now that the
            // clock has moved past the old one.
            var next = new CreditCardService().GetAlertDates(SavedSettings()).Single(d => d.Key == first.Key).Value;
            Assert.Equal(Millis(next), app.System.AlarmManager.Alarms[first.Key].TriggerAtMillis);
        }

        [Fact]
        public void TurningTheSecondReminderOffCancelsItsAlarmAndRewritesTheAlertsFile()
        {
            using var app = new AppHost();
            AddVisa(app);

            app.Screen.TapRow("Visa Gold");
            // Flipping the switch turns the second alert off, which must cancel the Id + 10000
            // alarm alone.
            app.Screen.Flip("Payment Due Day Second Alert");
            app.Screen.Tap("Save");

            var id = SavedSettings().Id;
            Assert.Equal(new[] { id }, app.System.AlarmManager.Alarms.Keys);
            Assert.Equal(Millis(ExpectedAlert(25, 2)), app.System.AlarmManager.Alarms[id].TriggerAtMillis);
            var alert = Assert.Single(AlertsFile(app));
            // The file must be rewritten with the second alert off, while the first keeps its 2
            // days.
            Assert.Equal((id, true, 2, false), (alert.Id, alert.IsAlertEnabled, alert.AlertDays, alert.IsSecondAlertEnabled));
        }

        [Fact]
        public void AfterARebootTheAlertsOfTheRemainingCardsAreScheduledAgain()
        {
            using var app = new AppHost();
            AddVisa(app);
            // The Amex card has its own alert, so after its deletion the reboot must not bring its
            // alarm back.
            app.AddCard("Amex Blue", type: "American Express", paymentDueDay: 9, alert: true, alertDays: 4);
            app.Screen.RowAction("Amex Blue", "Delete");
            app.Screen.Answer("OK");

            // On reboot the alarms are set again from the saved alerts, which now hold only Visa
            // Gold.
            app.System.Reboot();

            var id = SavedSettings().Id;
            var alarms = app.System.AlarmManager.Alarms;
            Assert.Equal(new[] { id, id + 10000 }, alarms.Keys);
            Assert.Equal(Millis(ExpectedAlert(25, 2)), alarms[id].TriggerAtMillis);
            Assert.Equal(Millis(ExpectedAlert(25, 1)), alarms[id + 10000].TriggerAtMillis);
            Assert.Equal(VisaBody, Payload(alarms[id].Operation).Body);
        }

        [Fact]
        public void DeletingACardCancelsItsAlarms()
        {
            using var app = new AppHost();
            AddVisa(app);

            app.Screen.RowAction("Visa Gold", "Delete");
            app.Screen.Answer("OK");

            Assert.Empty(app.System.AlarmManager.Alarms);
            Assert.Empty(AlertsFile(app));
        }

        [Fact]
        public void AlertDatesFollowTheDueDayBeforeOrAfterTodayTheMonthsEndAndPastDates()
        {
            var service = new CreditCardService();
            // Every due day from 1 to 31 is checked against several lead times, which covers days
            // before and after today and short months.
            foreach (var dueDay in Enumerable.Range(1, 31))
                foreach (var days in new[] { 1, 2, 4, 7 })
                {
                    var settings = new Settings { Id = 3, IsAlertEnabled = true, AlertDays = days, IsSecondAlertEnabled = true, SecondAlertDays = 1, CreditCard = new CreditCard { PaymentExpiaryDay = dueDay } };
                    var dates = service.GetAlertDates(settings);
                    Assert.Equal(new[] { 3, 10003 }, dates.Select(d => d.Key));
                    Assert.Equal(ExpectedAlert(dueDay, days), dates[0].Value);
                    Assert.Equal(ExpectedAlert(dueDay, 1), dates[1].Value);
                    // Every date must lie in the future and fall at exactly 09:00.
                    Assert.All(dates, d => Assert.True(d.Value > DateTime.Now && d.Value.TimeOfDay == TimeSpan.FromHours(9)));
                }

            // With only the second alert enabled, the result holds just the 10003 entry.
            var onlySecond = new Settings { Id = 3, SecondAlertDays = 2, IsSecondAlertEnabled = true, CreditCard = new CreditCard { PaymentExpiaryDay = 31 } };
            Assert.Equal(new KeyValuePair<int, DateTime>(10003, ExpectedAlert(31, 2)), Assert.Single(service.GetAlertDates(onlySecond)));
        }

        [Fact]
        public void AnAlertKeepsItsBodyAndDatesThroughTheAlertsFile()
        {
            var service = new CreditCardService();
            var settings = new Settings
            {
                Id = 7, IsAlertEnabled = true, AlertDays = 4, IsSecondAlertEnabled = true, SecondAlertDays = 2,
                CreditCard = new CreditCard { Description = "Amex Blue", PaymentExpiaryDay = 9 }
            };

            // Round-trips the settings through Alert and JSON, as the alerts file stores them, and
            // back to Settings.
            var read = JsonConvert.DeserializeObject<List<Alert>>(JsonConvert.SerializeObject(new[] { settings.ToAlert() })).Single().ToSetting();

            // The body puts an ordinal suffix on the due day, so 9 becomes "9th".
            Assert.Equal("Amex Blue payment due date is on 9th", service.GetAlertBody(read));
            Assert.Equal(service.GetAlertDates(settings), service.GetAlertDates(read));
        }

        [Fact]
        public void AlarmsTriggerAtTheLocalTimeInUtcMilliseconds()
        {
            var zone = Environment.GetEnvironmentVariable("TZ");
            // Sets TZ to Berlin and clears the cached zone data, so local time in this process
            // follows Berlin rules until finally restores both.
            Environment.SetEnvironmentVariable("TZ", "Europe/Berlin");
            TimeZoneInfo.ClearCachedData();
            try
            {
                using var app = new AppHost();
                AddVisa(app);
                var service = ServiceLocator.Current.GetInstance<ILocalNotificationService>();
                service.LocalNotification(Title, "winter", 101, new DateTime(2027, 1, 15, 9, 0, 0), RepeatType.None);
                service.LocalNotification(Title, "summer", 102, new DateTime(2027, 7, 15, 9, 0, 0), RepeatType.None);
                // A Utc-kind time is taken as-is, so 07:00 UTC must land on the same instant as
                // summer's 09:00 local time.
                service.LocalNotification(Title, "utc", 103, new DateTime(2027, 7, 15, 7, 0, 0, DateTimeKind.Utc), RepeatType.None);

                var alarms = app.System.AlarmManager.Alarms;
                // 09:00 in January is CET (UTC+1), which gives 08:00 UTC. In July it is CEST
                // (UTC+2), which gives 07:00 UTC.
                Assert.Equal(new DateTimeOffset(2027, 1, 15, 8, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds(), alarms[101].TriggerAtMillis);
                Assert.Equal(new DateTimeOffset(2027, 7, 15, 7, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds(), alarms[102].TriggerAtMillis);
                Assert.Equal(alarms[102].TriggerAtMillis, alarms[103].TriggerAtMillis);
                var berlin = TimeZoneInfo.FindSystemTimeZoneById("Europe/Berlin");
                // Converts Visa's second alarm back to Berlin time, which must equal the 09:00
                // wall-clock time that the rule computes.
                var local = TimeZoneInfo.ConvertTime(DateTimeOffset.FromUnixTimeMilliseconds(alarms[10000 + SavedSettings().Id].TriggerAtMillis), berlin);
                Assert.Equal(ExpectedAlert(25, 1), local.DateTime);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }
    }
}
