/*
 * Stand-in for Plugin.Permissions on Android: it checks and asks for runtime permissions through
 * the Android stand-in (ContextCompat, ActivityCompat), where the user answers the system prompt;
 * the answer comes back through the activity's OnRequestPermissionsResult.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Support.V4.App;
using Plugin.CurrentActivity;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Unknown, Calendar, Camera, Contacts, Location, Microphone, Phone, Photos, Reminders, Sensors, Sms, Storage, Speech }

    public enum PermissionStatus { Denied, Disabled, Granted, Restricted, Unknown }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);
        Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission);
        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current => PermissionsImplementation.Current;
    }

    public class PermissionsImplementation : IPermissions
    {
        readonly Dictionary<int, (Permission[] Asked, TaskCompletionSource<Dictionary<Permission, PermissionStatus>> Result)> pending =
            new Dictionary<int, (Permission[], TaskCompletionSource<Dictionary<Permission, PermissionStatus>>)>();

        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

        static string[] Manifest(Permission permission)
        {
            switch (permission)
            {
                // Every other permission maps to no Android permission here, so Status reports it
                // Granted because All over an empty array is true; the plugin maps Location,
                // Contacts, Microphone and others to their Android permissions.
                case Permission.Storage: return new[] { "android.permission.READ_EXTERNAL_STORAGE", "android.permission.WRITE_EXTERNAL_STORAGE" };
                case Permission.Camera: return new[] { "android.permission.CAMERA" };
                default: return new string[0];
            }
        }

        static PermissionStatus Status(Permission permission) =>
            Manifest(permission).All(p => ContextCompat.CheckSelfPermission(CrossCurrentActivity.Current.Activity, p) == Android.Content.PM.Permission.Granted)
                ? PermissionStatus.Granted : PermissionStatus.Denied;

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) => Task.FromResult(Status(permission));

        public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission) =>
            Task.FromResult(Manifest(permission).Any(p => ActivityCompat.ShouldShowRequestPermissionRationale(CrossCurrentActivity.Current.Activity, p)));

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            var missing = permissions.Where(p => Status(p) != PermissionStatus.Granted).ToArray();
            if (missing.Length == 0)
                return Task.FromResult(permissions.ToDictionary(p => p, p => PermissionStatus.Granted));
            var result = new TaskCompletionSource<Dictionary<Permission, PermissionStatus>>();
            var code = Android.StandIn.AndroidSystem.Current.NextPermissionRequestCode();
            pending[code] = (permissions, result);
            ActivityCompat.RequestPermissions(CrossCurrentActivity.Current.Activity, missing.SelectMany(Manifest).ToArray(), code);
            return result.Task;
        }

        public void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            if (!pending.TryGetValue(requestCode, out var request))
                return;
            pending.Remove(requestCode);
            // The grant results from the prompt are ignored; each asked permission is checked
            // again, including those already granted before the prompt.
            request.Result.SetResult(request.Asked.ToDictionary(p => p, Status));
        }
    }
}
