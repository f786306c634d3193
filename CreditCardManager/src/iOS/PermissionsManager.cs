using System;
using System.Threading.Tasks;
using CreditCardManager.Controls;
using CreditCardManager.Interfaces;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using PopupAccessDenied = CreditCardManager.Popups.AccessDeniedView;

namespace CreditCardManager.iOS
{
    /// <summary>
    /// Checks camera permission on iOS without ever requesting it. If the status is Denied, it
    /// shows an access-denied popup and returns false. Any other status, including one not yet
    /// decided, returns true.
    /// </summary>
    public class PermissionsManager : IPermissionsManager
    {
        public async Task<bool> VerifyCameraAccess()
        {
            //Camera access
            var cameraPermissionResult = Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Camera).Result;
            // Unlike the Android version, no request is made here, so an undetermined status is
            // not turned into a prompt.
            if (cameraPermissionResult == Plugin.Permissions.Abstractions.PermissionStatus.Denied)
            {
                await PopupNavigation.Instance.PushAsync(new PopupAccessDenied("Camera"));
                return false;
            }
            return true;
        }
    }
}
