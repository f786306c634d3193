/*
 * The stand-in's own host: it plays the Android device for the app. It keeps the main thread's
 * looper, creates the [Application] class and the activities and takes them through their
 * lifecycle, delivers results, later intents and broadcasts, keeps the system services (alarms on
 * a clock the host moves, notifications, permissions, storage, clipboard, toasts) and shows the
 * system's own prompts (permission requests and the like) until the user answers them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Util;

namespace Android.StandIn
{
    /// <summary>The main thread's message queue. Work posted from any thread runs when the host pumps it.</summary>
    public sealed class MainLooper : SynchronizationContext
    {
        readonly object gate = new object();
        readonly Queue<(SendOrPostCallback Callback, object State)> queue = new Queue<(SendOrPostCallback, object)>();
        readonly AutoResetEvent posted = new AutoResetEvent(false);

        public MainLooper(Thread thread) { Thread = thread; }

        public Thread Thread { get; }
        /// <summary>What the app threw on the main thread (on a phone, a crash).</summary>
        public List<Exception> Crashes { get; } = new List<Exception>();

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (gate)
                queue.Enqueue((d, state));
            posted.Set();
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == Thread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Post(s => { try { d(s); } finally { done.Set(); } }, state);
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy() => this;

        bool RunOne()
        {
            (SendOrPostCallback Callback, object State) item;
            lock (gate)
            {
                if (queue.Count == 0)
                    return false;
                item = queue.Dequeue();
            }
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                item.Callback(item.State);
            }
            catch (Exception e)
            {
                Crashes.Add(e);
                Console.Error.WriteLine("Main thread exception: " + e);
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
            Idle?.Invoke();
            return true;
        }

        /// <summary>Runs after each message; the Forms platform uses it to follow what is shown.</summary>
        public event Action Idle;

        /// <summary>Runs posted work until nothing more arrives for <paramref name="quietMillis"/>.</summary>
        public void Pump(int quietMillis = 150, int timeoutMillis = 15000)
        {
            var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMillis);
            while (DateTime.UtcNow < deadline)
            {
                while (RunOne())
                {
                }
                Idle?.Invoke();
                if (!posted.WaitOne(quietMillis) && ThreadPool.PendingWorkItemCount == 0)
                {
                    lock (gate)
                        if (queue.Count == 0)
                            return;
                }
            }
        }

        /// <summary>Pumps until <paramref name="condition"/> holds; false when it did not within the time.</summary>
        public bool PumpUntil(Func<bool> condition, int timeoutMillis = 15000)
        {
            var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMillis);
            while (!condition())
            {
                if (DateTime.UtcNow > deadline)
                    return false;
                if (!RunOne())
                    posted.WaitOne(20);
            }
            return true;
        }
    }

    /// <summary>A prompt the system shows over the app (a permission request, a fingerprint prompt).</summary>
    public sealed class SystemPrompt
    {
        readonly Action<string> onAnswer;

        internal SystemPrompt(string text, IReadOnlyList<string> choices, Action<string> onAnswer)
        {
            Text = text;
            Choices = choices;
            this.onAnswer = onAnswer;
        }

        public string Text { get; }
        public IReadOnlyList<string> Choices { get; }

        public void Answer(string choice)
        {
            if (!Choices.Contains(choice))
                throw new ArgumentException($"'{choice}' is not one of: {string.Join(", ", Choices)}");
            AndroidSystem.Current.Prompts.Remove(this);
            onAnswer(choice);
        }
    }

    public sealed class AndroidSystem
    {
        readonly List<Activity> activities = new List<Activity>();
        readonly AlarmManager alarmManager = new AlarmManager();
        readonly NotificationManager notificationManager = new NotificationManager();
        readonly Vibrator vibrator = new Vibrator();
        readonly ClipboardManager clipboard = new ClipboardManager();
        readonly HashSet<string> deniedOnce = new HashSet<string>();
        int nextPermissionRequest;

        /// <param name="appAssembly">The app's head: its [Application], activities and receivers.</param>
        public AndroidSystem(Assembly appAssembly)
        {
            Current = this;
            AppAssembly = appAssembly;
            Looper = new MainLooper(Thread.CurrentThread);
            SynchronizationContext.SetSynchronizationContext(Looper);
            var manifest = Path.Combine(Path.GetDirectoryName(appAssembly.Location), "AndroidManifest.xml");
            PackageName = File.Exists(manifest) ? (string)XDocument.Load(manifest).Root.Attribute("package") : appAssembly.GetName().Name;
            LauncherActivity = ActivityTypes.FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            ExternalStorageDirectory = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "sdcard");
            ClockMillis = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public static AndroidSystem Current { get; private set; }

        public Assembly AppAssembly { get; }
        public string PackageName { get; }
        public Type LauncherActivity { get; }
        public MainLooper Looper { get; }
        public Application Application { get; private set; }
        public IReadOnlyList<Activity> Activities => activities;
        public Activity TopActivity => activities.LastOrDefault();

        public DisplayMetrics DisplayMetrics { get; set; } = new DisplayMetrics();
        public BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.P;
        public string ExternalStorageDirectory { get; set; }
        public bool ExternalStorageMounted { get; set; } = true;
        public HashSet<string> GrantedPermissions { get; } = new HashSet<string>();
        public List<SystemPrompt> Prompts { get; } = new List<SystemPrompt>();
        /// <summary>Intents that no activity of the app takes (a browser for a link, say).</summary>
        public List<Intent> ExternalIntents { get; } = new List<Intent>();
        public List<string> Toasts { get; } = new List<string>();
        public List<long> Vibrations { get; } = new List<long>();
        public List<string> Log { get; } = new List<string>();
        public AlarmManager AlarmManager => alarmManager;
        public NotificationManager NotificationManager => notificationManager;
        public ClipboardManager Clipboard => clipboard;
        public PackageManager PackageManager { get; } = new PackageManager();
        public Resources Resources { get; } = new Resources();

        /// <summary>The system clock in milliseconds since 1970 UTC; alarms fire against it.</summary>
        public long ClockMillis { get; private set; }

        IEnumerable<Type> ActivityTypes => AppAssembly.GetTypes().Where(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract);

        /// <summary>Starts the app's process: makes sure its data folder exists, creates its [Application] class and runs OnCreate.</summary>
        public Application StartProcess()
        {
            if (Application != null)
                return Application;
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData, System.Environment.SpecialFolderOption.Create);
            var type = AppAssembly.GetTypes().First(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            Application = (Application)Activator.CreateInstance(type, IntPtr.Zero, Runtime.JniHandleOwnership.DoNotTransfer);
            Application.OnCreate();
            return Application;
        }

        /// <summary>What the launcher does when the user taps the app's icon.</summary>
        public Activity Launch()
        {
            StartProcess();
            StartActivity(Application, new Intent(Application, LauncherActivity), -1);
            Looper.Pump();
            return TopActivity;
        }

        public Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case Context.AlarmService: return alarmManager;
                case Context.NotificationService: return notificationManager;
                case Context.VibratorService: return vibrator;
                case Context.ClipboardService: return clipboard;
                default: return null;
            }
        }

        internal void StartActivity(Context from, Intent intent, int requestCode)
        {
            var type = intent.Component ?? ActivityTypes.FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)));
            if (type == null || !typeof(Activity).IsAssignableFrom(type))
            {
                ExternalIntents.Add(intent);
                return;
            }

            var attribute = type.GetCustomAttribute<ActivityAttribute>();
            var existing = activities.FirstOrDefault(a => a.GetType() == type);
            var previous = TopActivity;
            if (existing != null && attribute?.LaunchMode == LaunchMode.SingleTask)
            {
                foreach (var above in activities.Skip(activities.IndexOf(existing) + 1).Reverse().ToList())
                    Finish(above);
                existing.DispatchNewIntent(intent);
                return;
            }

            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity.caller = from as Activity;
            activity.requestCode = requestCode;
            previous?.DispatchPause();
            activities.Add(activity);
            activity.DispatchCreate();
            activity.DispatchStart();
            activity.DispatchResume();
            if (previous != null)
            {
                previous.DispatchStop();
                if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                    Remove(previous);
            }
        }

        internal void Finish(Activity activity)
        {
            if (!activities.Contains(activity))
                return;
            bool wasTop = activity == TopActivity;
            activity.IsFinishing = true;
            activity.DispatchPause();
            Remove(activity);
            if (activity.caller != null && activity.requestCode >= 0 && activities.Contains(activity.caller))
                activity.caller.DispatchResult(activity.requestCode, activity.resultCode, activity.resultData);
            if (wasTop)
                TopActivity?.DispatchResume();
        }

        void Remove(Activity activity)
        {
            activities.Remove(activity);
            activity.DispatchStop();
            activity.DispatchDestroy();
        }

        /// <summary>The user presses the back button.</summary>
        public void PressBack()
        {
            TopActivity?.OnBackPressed();
            Looper.Pump();
        }

        /// <summary>An intent the system hands to the app's activities (an NFC tag, say).</summary>
        public void DeliverIntent(Intent intent)
        {
            StartProcess();
            StartActivity(Application, intent, -1);
            Looper.Pump();
        }

        /// <summary>Sends a broadcast to the receiver its intent names, else to each receiver whose filter takes its action.</summary>
        public void SendBroadcast(Intent intent)
        {
            StartProcess();
            var receivers = intent.Component != null
                ? new[] { intent.Component }
                : AppAssembly.GetTypes().Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t)
                    && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action))).ToArray();
            foreach (var type in receivers)
                ((BroadcastReceiver)Activator.CreateInstance(type)).OnReceive(Application, intent);
        }

        /// <summary>Moves the clock to <paramref name="time"/> and fires the alarms due by then. Alarms set while they fire wait for the next move.</summary>
        public void MoveClockTo(DateTimeOffset time)
        {
            ClockMillis = time.ToUnixTimeMilliseconds();
            foreach (var due in alarmManager.Alarms.Where(a => a.Value.TriggerAtMillis <= ClockMillis).OrderBy(a => a.Value.TriggerAtMillis).ToList())
            {
                alarmManager.Cancel(due.Value.Operation);
                SendBroadcast(due.Value.Operation.Intent);
            }
            Looper.Pump();
        }

        /// <summary>Turns the device off and on: the app's process and its alarms are gone, then BOOT_COMPLETED is sent.</summary>
        public void Reboot()
        {
            foreach (var activity in activities.ToList())
                Remove(activity);
            Application = null;
            alarmManager.Clear();
            SendBroadcast(new Intent("android.intent.action.BOOT_COMPLETED"));
        }

        public SystemPrompt ShowPrompt(string text, IReadOnlyList<string> choices, Action<string> onAnswer)
        {
            var prompt = new SystemPrompt(text, choices, onAnswer);
            Prompts.Add(prompt);
            return prompt;
        }

        public bool ShouldShowRationale(string permission) => deniedOnce.Contains(permission) && !GrantedPermissions.Contains(permission);

        /// <summary>Asks the user for permissions in a system prompt; the answer goes to the activity's OnRequestPermissionsResult.</summary>
        public void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var label = LauncherActivity?.GetCustomAttribute<ActivityAttribute>()?.Label ?? PackageName;
            ShowPrompt($"Allow {label} to use {string.Join(", ", permissions.Select(p => p.Substring(p.LastIndexOf('.') + 1)))}?", new[] { "Deny", "Allow" }, choice =>
            {
                bool allow = choice == "Allow";
                foreach (var permission in permissions)
                {
                    if (allow)
                        GrantedPermissions.Add(permission);
                    else
                        deniedOnce.Add(permission);
                }
                var results = permissions.Select(p => GrantedPermissions.Contains(p) ? Permission.Granted : Permission.Denied).ToArray();
                Looper.Post(_ => activity.OnRequestPermissionsResult(requestCode, permissions, results), null);
            });
        }

        public int NextPermissionRequestCode() => ++nextPermissionRequest;
    }
}
