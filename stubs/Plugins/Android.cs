/*
 * Stand-ins for Android libraries the head uses: the support library (notification compat, task
 * stack, runtime permission helpers), Plugin.CurrentActivity, Plugin.LocalNotifications' payload,
 * the badge view context and the card.io scanner activity. card.io is a camera scanner and is not
 * rebuilt: started for a result, it returns what the host (the user and the camera) gives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.StandIn;

namespace Android.Support.V4.App
{
    public sealed class NotificationManagerCompat
    {
        readonly NotificationManager manager;

        NotificationManagerCompat(NotificationManager manager) { this.manager = manager; }

        public static NotificationManagerCompat From(Context context) =>
            new NotificationManagerCompat((NotificationManager)context.GetSystemService(Context.NotificationService));

        public void Notify(int id, Notification notification) => manager.Notify(id, notification);

        public void Cancel(int id) => manager.Cancel(id);
    }

    public sealed class TaskStackBuilder
    {
        readonly Context context;
        readonly List<Intent> intents = new List<Intent>();

        TaskStackBuilder(Context context) { this.context = context; }

        public static TaskStackBuilder Create(Context context) => new TaskStackBuilder(context);

        public TaskStackBuilder AddNextIntent(Intent nextIntent)
        {
            intents.Add(nextIntent);
            return this;
        }

        public PendingIntent GetPendingIntent(int requestCode, int flags) =>
            PendingIntent.GetActivity(context, requestCode, intents.Last(), (PendingIntentFlags)flags);
    }

    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) =>
            AndroidSystem.Current.RequestPermissions(activity, permissions, requestCode);

        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) =>
            AndroidSystem.Current.ShouldShowRationale(permission);
    }

    public static class ContextCompat
    {
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) =>
            AndroidSystem.Current.GrantedPermissions.Contains(permission) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied;
    }
}

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
        void Init(Activity activity, Bundle bundle);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();

        sealed class CurrentActivityImplementation : ICurrentActivity
        {
            public Activity Activity { get; set; }
            public void Init(Activity activity, Bundle bundle) => Activity = activity;
        }
    }
}

namespace Plugin.LocalNotifications
{
    /// <summary>A scheduled notification as the head serializes it into the alarm's intent.</summary>
    public class LocalNotification
    {
        public string Title { get; set; }
        public string Body { get; set; }
        public int Id { get; set; }
        public int IconId { get; set; }
        public DateTime NotifyTime { get; set; }
    }
}

namespace Com.Refractored.Monodroid.Badgeview
{
    /// <summary>Badges draw in the activity that is in front; it is kept here while it is.</summary>
    public static class BadgeView
    {
        public static Activity Context { get; private set; }

        public static void BeginContext(Activity activity) => Context = activity;

        public static void EndContext(Activity activity)
        {
            if (Context == activity)
                Context = null;
        }
    }
}

namespace Card.IO
{
    public class CreditCard : Java.Lang.Object, IParcelable
    {
        public CreditCard(string cardNumber, int expiryMonth, int expiryYear, string cvv, string cardholderName)
        {
            CardNumber = cardNumber;
            ExpiryMonth = expiryMonth;
            ExpiryYear = expiryYear;
            Cvv = cvv;
            CardholderName = cardholderName;
        }

        public string CardNumber { get; }
        public int ExpiryMonth { get; }
        public int ExpiryYear { get; }
        public string Cvv { get; }
        public string CardholderName { get; }

        /// <summary>The number with all but its last four digits hidden.</summary>
        public string RedactedCardNumber => CardNumber == null || CardNumber.Length <= 4
            ? CardNumber
            : new string('•', CardNumber.Length - 4) + CardNumber.Substring(CardNumber.Length - 4);
    }

    /// <summary>The camera scanner. The host plays the user and the camera: it calls Scanned or Cancel.</summary>
    public class CardIOActivity : Activity
    {
        public const string ExtraScanResult = "io.card.payment.scanResult";

        public void Scanned(CreditCard card)
        {
            SetResult(Result.Ok, new Intent().PutExtra(ExtraScanResult, card));
            Finish();
        }

        public void Cancel()
        {
            SetResult(Result.Canceled);
            Finish();
        }
    }
}
