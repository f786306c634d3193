/*
 * Stand-in for Android.Content and Android.OS: contexts, intents, broadcast receivers, resources,
 * the clipboard, the vibrator, storage folders and the build version. Requests for services and
 * activities go to the AndroidSystem host.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;
using Android.StandIn;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string NotificationService = "notification";
        public const string VibratorService = "vibrator";
        public const string ClipboardService = "clipboard";

        protected Context() { }
        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual string PackageName => AndroidSystem.Current.PackageName;
        public virtual Context ApplicationContext => AndroidSystem.Current.Application;
        public virtual PackageManager PackageManager => AndroidSystem.Current.PackageManager;
        public virtual Resources Resources => AndroidSystem.Current.Resources;

        public virtual Java.Lang.Object GetSystemService(string name) => AndroidSystem.Current.GetSystemService(name);

        public virtual void StartActivity(Intent intent) => AndroidSystem.Current.StartActivity(this, intent, -1);

        public virtual void SendBroadcast(Intent intent) => AndroidSystem.Current.SendBroadcast(intent);
    }

    [Flags]
    public enum ActivityFlags { ClearTop = 67108864, NewTask = 268435456, ClearTask = 32768, SingleTop = 536870912 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = type; }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public ActivityFlags Flags { get; set; }
        /// <summary>The class the intent names explicitly, if any.</summary>
        public Type Component { get; set; }
        public IReadOnlyDictionary<string, object> Extras => extras;

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }

        public Intent PutExtra(string name, bool value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, int value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, Android.OS.IParcelable value) { extras[name] = value; return this; }

        public string GetStringExtra(string name) => extras.TryGetValue(name, out var value) ? value as string : null;
        public bool GetBooleanExtra(string name, bool defaultValue) => extras.TryGetValue(name, out var value) && value is bool b ? b : defaultValue;
        public bool HasExtra(string name) => extras.ContainsKey(name);
        public Java.Lang.Object GetParcelableExtra(string name) => extras.TryGetValue(name, out var value) ? value as Java.Lang.Object : null;
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public sealed class ClipData : Java.Lang.Object
    {
        ClipData(string label, string text) { Label = label; Text = text; }
        public string Label { get; }
        public string Text { get; }
        public static ClipData NewPlainText(string label, string text) => new ClipData(label, text);
    }

    public sealed class ClipboardManager : Java.Lang.Object
    {
        public ClipData PrimaryClip { get; set; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }

    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    public enum Permission { Granted = 0, Denied = -1 }

    public sealed class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// Returns an intent with only the launcher class set, with no action, category or flags,
        /// and gives null for every other package. Android's launch intent also carries the main
        /// action, the launcher category and the NewTask flag, and it resolves any installed
        /// package.
        /// </summary>
        public Intent GetLaunchIntentForPackage(string packageName) =>
            packageName == AndroidSystem.Current.PackageName ? new Intent(null, AndroidSystem.Current.LauncherActivity) : null;
    }
}

namespace Android.Content.Res
{
    public sealed class Resources : Java.Lang.Object
    {
        public Android.Util.DisplayMetrics DisplayMetrics => AndroidSystem.Current.DisplayMetrics;
    }

    public sealed class ColorStateList : Java.Lang.Object
    {
        ColorStateList(Android.Graphics.Color color) { DefaultColor = color.ToArgb(); }
        public int DefaultColor { get; }
        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList(color);
    }
}

namespace Android.OS
{
    public interface IParcelable : IJavaObject { }

    public class Bundle : Java.Lang.Object { }

    public class PersistableBundle : Java.Lang.Object { }

    public enum BuildVersionCodes { Lollipop = 21, M = 23, N = 24, O = 26, P = 28, Q = 29 }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => AndroidSystem.Current.SdkInt;
        }
    }

    public sealed class Vibrator : Java.Lang.Object
    {
        /// <summary>
        /// Only records the duration with the host and needs no permission; Android throws
        /// SecurityException when the vibrate permission is missing.
        /// </summary>
        public void Vibrate(long milliseconds) => AndroidSystem.Current.Vibrations.Add(milliseconds);
    }

    public static class Environment
    {
        public const string MediaMounted = "mounted";
        public const string MediaUnmounted = "unmounted";

        public static string DirectoryDocuments => "Documents";

        public static string ExternalStorageState => AndroidSystem.Current.ExternalStorageMounted ? MediaMounted : MediaUnmounted;

        public static Java.IO.File GetExternalStoragePublicDirectory(string type) =>
            new Java.IO.File(System.IO.Path.Combine(AndroidSystem.Current.ExternalStorageDirectory, type));
    }
}

namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object
    {
        Uri(string text) { Text = text; }
        public string Text { get; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => Text;
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

    public sealed class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 3f;
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
    }

    public static class Log
    {
        public static int Debug(string tag, string msg)
        {
            AndroidSystem.Current?.Log.Add($"D/{tag}: {msg}");
            return 0;
        }
    }
}
