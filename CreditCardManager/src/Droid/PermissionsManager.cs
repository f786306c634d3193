/*
 * Decides whether the camera may be used on Android and shows an access-denied popup when it may
 * not. It checks the current camera permission status first. If the status is already Denied, it
 * shows the popup and returns false without asking. Otherwise it requests the permission, checks
 * the status again and treats only Denied as failure. Any other status, after either check,
 * returns true.
 */
using System.Threading.Tasks;
using CreditCardManager.Interfaces;
using Plugin.CurrentActivity;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using PopupAccessDenied = CreditCardManager.Popups.AccessDeniedView;

namespace CreditCardManager.Droid
{
    public class PermissionsManager : IPermissionsManager
    {
        public async Task<bool> VerifyCameraAccess()
        {
            //Camera access
            var cameraPermissionResult = Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Camera).Result;
            if (cameraPermissionResult == Plugin.Permissions.Abstractions.PermissionStatus.Denied)
            {
                await PopupNavigation.Instance.PushAsync(new PopupAccessDenied("Camera"));
                return false;
            }
            else
            {
                // Requesting when the status is not Denied lets the system prompt the user before
                // the second check.
                await Plugin.Permissions.CrossPermissions.Current.RequestPermissionAsync(Plugin.Permissions.Abstractions.Permission.Camera);
                var cameraAccess = Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Camera).Result;

                // Only an explicit Denied fails; statuses such as Unknown or Restricted fall
                // through to true.
                if (cameraAccess == Plugin.Permissions.Abstractions.PermissionStatus.Denied)
                {
                    await PopupNavigation.Instance.PushAsync(new PopupAccessDenied("Camera"));
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
    }
}
