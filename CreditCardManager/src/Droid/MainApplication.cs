/*
 * Defines the app-wide Android Application object. It registers one lifecycle-callback instance
 * when the process starts and unregisters that same instance on terminate.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace CreditCardManager.Droid
{
    [Application(Theme = "@style/MainTheme")]
    public class MainApplication : Application
    {
        private readonly ActivityLifecycleCallbacks activityLifecycleCallbacks = new ActivityLifecycleCallbacks();

        /// <summary>
        /// Xamarin.Android uses this JNI-handle constructor when it creates the managed wrapper for
        /// the Java application object.
        /// </summary>
        public MainApplication(IntPtr handle, JniHandleOwnership transer) : base(handle, transer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            RegisterActivityLifecycleCallbacks(activityLifecycleCallbacks);
        }

        public override void OnTerminate()
        {
            base.OnTerminate();
            UnregisterActivityLifecycleCallbacks(activityLifecycleCallbacks);
        }
    }
}
