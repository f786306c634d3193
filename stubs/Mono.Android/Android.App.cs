/*
 * Stand-in for Android.App: Application, Activity and the system services the head calls
 * (alarms, notifications). Lifecycle calls come from the AndroidSystem host, which plays the
 * device; nothing here talks to a real Android.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.StandIn;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Theme { get; set; }
        public string Label { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
        public bool DirectBootAware { get; set; }
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name) { Name = name; }
        public string Name { get; }
        public string Resource { get; set; }
        public string Value { get; set; }
    }

    public class Application : Context
    {
        internal readonly List<IActivityLifecycleCallbacks> lifecycleCallbacks = new List<IActivityLifecycleCallbacks>();

        public Application() { }
        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public static Context Context => AndroidSystem.Current?.Application;

        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => lifecycleCallbacks.Add(callback);

        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => lifecycleCallbacks.Remove(callback);

        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    public class Activity : Context
    {
        internal Activity caller;
        internal int requestCode = -1;
        internal Result resultCode = Result.Canceled;
        internal Intent resultData;

        public Activity() { }
        public Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Intent Intent { get; set; }
        public bool IsFinishing { get; internal set; }
        public Application Application => AndroidSystem.Current.Application;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState) => OnCreate(savedInstanceState);
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual void OnBackPressed() => Finish();

        public void StartActivityForResult(Intent intent, int requestCode) => AndroidSystem.Current.StartActivity(this, intent, requestCode);

        public void SetResult(Result resultCode, Intent data = null)
        {
            this.resultCode = resultCode;
            resultData = data;
        }

        public virtual void Finish() => AndroidSystem.Current.Finish(this);

        /// <summary>
        /// Always posts to the host's looper, so the action runs later even when called on the UI
        /// thread; Android runs it at once in that case.
        /// </summary>
        public void RunOnUiThread(Action action) => AndroidSystem.Current.Looper.Post(_ => action(), null);

        internal void DispatchCreate() { OnCreate((Bundle)null); Each(c => c.OnActivityCreated(this, null)); }
        internal void DispatchStart() { OnStart(); Each(c => c.OnActivityStarted(this)); }
        internal void DispatchResume() { OnResume(); Each(c => c.OnActivityResumed(this)); }
        internal void DispatchPause() { OnPause(); Each(c => c.OnActivityPaused(this)); }
        internal void DispatchStop() { OnStop(); Each(c => c.OnActivityStopped(this)); }
        internal void DispatchDestroy() { OnDestroy(); Each(c => c.OnActivityDestroyed(this)); }
        internal void DispatchNewIntent(Intent intent) => OnNewIntent(intent);
        internal void DispatchResult(int code, Result result, Intent data) => OnActivityResult(code, result, data);

        void Each(Action<Application.IActivityLifecycleCallbacks> call)
        {
            foreach (var callback in Application?.lifecycleCallbacks.ToArray() ?? Array.Empty<Application.IActivityLifecycleCallbacks>())
                call(callback);
        }
    }

    [Flags]
    public enum PendingIntentFlags { OneShot = 1073741824, NoCreate = 536870912, CancelCurrent = 268435456, UpdateCurrent = 134217728, Immutable = 67108864 }

    public sealed class PendingIntent : Java.Lang.Object
    {
        internal PendingIntent(int requestCode, Intent intent, bool broadcast)
        {
            RequestCode = requestCode;
            Intent = intent;
            IsBroadcast = broadcast;
        }

        public int RequestCode { get; }
        public Intent Intent { get; }
        public bool IsBroadcast { get; }

        /// <summary>
        /// Here and in GetActivity, the context and flags are ignored and a new object comes back
        /// each time; Android honours the flags, so NoCreate there gives null when no matching
        /// pending intent exists.
        /// </summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(requestCode, intent, true);

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(requestCode, intent, false);
    }

    public enum AlarmType { RtcWakeup = 0, Rtc = 1, ElapsedRealtimeWakeup = 2, ElapsedRealtime = 3 }

    /// <summary>Keeps one alarm per PendingIntent request code; the host fires them when it moves its clock.</summary>
    public sealed class AlarmManager : Java.Lang.Object
    {
        readonly SortedDictionary<int, (long TriggerAtMillis, PendingIntent Operation)> alarms = new SortedDictionary<int, (long, PendingIntent)>();

        public IReadOnlyDictionary<int, (long TriggerAtMillis, PendingIntent Operation)> Alarms => alarms;

        /// <summary>
        /// Alarms are keyed by request code alone, and the alarm type is ignored; Android matches
        /// an existing alarm by the whole PendingIntent, intent included, and uses the type to pick
        /// the clock and whether to wake the device.
        /// </summary>
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) => alarms[operation.RequestCode] = (triggerAtMillis, operation);

        public void Cancel(PendingIntent operation) => alarms.Remove(operation.RequestCode);

        internal void Clear() => alarms.Clear();
    }

    public enum NotificationImportance { Unspecified = -1000, None = 0, Min = 1, Low = 2, Default = 3, High = 4, Max = 5 }
    public enum NotificationPriority { Min = -2, Low = -1, Default = 0, High = 1, Max = 2 }

    public sealed class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
    }

    public sealed class Notification : Java.Lang.Object
    {
        public string Title { get; private set; }
        public string Text { get; private set; }
        public int SmallIcon { get; private set; }
        public bool AutoCancel { get; private set; }
        public string ChannelId { get; private set; }
        public int Priority { get; private set; }
        public PendingIntent ContentIntent { get; private set; }

        public sealed class Builder
        {
            readonly Notification notification = new Notification();

            public Builder(Context context) { }

            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            public Builder SetAutoCancel(bool autoCancel) { notification.AutoCancel = autoCancel; return this; }
            public Builder SetSmallIcon(int icon) { notification.SmallIcon = icon; return this; }
            public Builder SetChannelId(string channelId) { notification.ChannelId = channelId; return this; }
            public Builder SetPriority(int priority) { notification.Priority = priority; return this; }
            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
            public Notification Build() => notification;
        }
    }

    /// <summary>Keeps what is shown in the status bar: posted notifications by id, and the channels.</summary>
    public sealed class NotificationManager : Java.Lang.Object
    {
        readonly Dictionary<int, Notification> shown = new Dictionary<int, Notification>();
        readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();

        public IReadOnlyDictionary<int, Notification> Shown => shown;

        /// <summary>
        /// The notification is stored even without a small icon; Android rejects such a
        /// notification.
        /// </summary>
        public void Notify(int id, Notification notification) => shown[id] = notification;

        public void Cancel(int id) => shown.Remove(id);

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            // A channel whose id is already known is ignored outright; Android keeps the channel
            // too, but it takes the new name from the repeated call.
            if (!channels.ContainsKey(channel.Id))
                channels[channel.Id] = channel;
        }
    }
}
