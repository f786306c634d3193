/*
 * A launcher activity with a splash theme starts MainActivity every time it resumes. Because
 * NoHistory is set, it leaves the back stack, so pressing Back in MainActivity does not return to
 * the splash.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using System.Threading.Tasks;

namespace CreditCardManager.Droid
{
#pragma warning disable CS0618 // Type or member is obsolete
    [Activity(Label = "Credit Card Manager", Icon = "@mipmap/icon", Theme = "@style/Theme.Splash", MainLauncher = true,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, NoHistory = true)]

#pragma warning restore CS0618 // Type or member is obsolete

    public class SplashActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        static readonly string TAG = "X:" + typeof(SplashActivity).Name;

        public override void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState)
        {
            base.OnCreate(savedInstanceState, persistentState);

            Intent.AddFlags(ActivityFlags.ClearTop);
            Log.Debug(TAG, "SplashActivity.OnCreate");
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The empty task exists only so its continuation runs on the UI synchronization
            // context. StartActivity is therefore queued on the main thread after OnResume
            // returns.
            Task startupWork = new Task(() => { });
            startupWork.ContinueWith(t =>
            {
                StartActivity(new Intent(Android.App.Application.Context, typeof(MainActivity)));

            }, TaskScheduler.FromCurrentSynchronizationContext());

            startupWork.Start();
        }
    }
}
