/*
 * Serves as the Android launcher activity that starts the Xamarin.Forms app. It sets the tab and
 * toolbar layouts, starts Forms and the current-activity, icon and Iconize plugins, and then loads
 * the shared App. It declares screen size and orientation changes as handled, so rotating the
 * device does not recreate it.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.OS;

using FormsPlugin.Iconize.Droid;
using Microcharts.Droid;
using Plugin.CurrentActivity;

namespace CreditCardManager.Droid
{
    [Activity(Label = "CreditCardManager", Icon = "@drawable/icon", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            // These must be assigned before base.OnCreate, because the Forms AppCompat activity
            // reads them while it builds its layout.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);
            IconControls.Init(Resource.Id.toolbar);
            global::Xamarin.Forms.Forms.Init(this, bundle);
            CrossCurrentActivity.Current.Init(this, bundle);
            Iconize.Init(Resource.Id.toolbar, Resource.Id.tabs);
            LoadApplication(new App());
        }
        /// <summary>
        /// Passes runtime permission answers to the permissions plugin so its pending permission
        /// requests can finish, then lets the base class handle them.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
