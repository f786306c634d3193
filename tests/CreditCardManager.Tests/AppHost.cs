/*
 * Starts the app as Android does, on the Android stand-in, with its own empty app data folder,
 * and gives the tests its screen. Static state that outlives an app run in one test process
 * (MessagingCenter subscribers, popups, the fingerprint sensor, the store) is reset first.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.StandIn;
using CreditCardManager.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CreditCardManager.Tests
{
    public sealed class AppHost : IDisposable
    {
        readonly Action<AndroidSystem> setup;

        public AppHost(Action<AndroidSystem> setup = null)
        {
            this.setup = setup;
            DataFolder = Path.Combine(Path.GetTempPath(), "ccm-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
            typeof(MessagingCenter).GetMethod("ClearSubscribers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            while (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
            Plugin.Fingerprint.FingerprintSensor.HasEnrolledFinger = false;
            Plugin.InAppBilling.CrossInAppBilling.Current = new Plugin.InAppBilling.InAppBillingImplementation();
            Start();
        }

        public string DataFolder { get; }
        public AndroidSystem System { get; private set; }
        public Screen Screen => Screen.Current;
        public MainActivity Activity => System.Activities.OfType<MainActivity>().SingleOrDefault();
        public string Text => Screen.ToString();

        /// <summary>Starts the app's process anew on the same data, as after the app was closed.</summary>
        public void Restart()
        {
            AssertNoCrash();
            Start();
        }

        void Start()
        {
            System = new AndroidSystem(typeof(MainActivity).Assembly);
            setup?.Invoke(System);
            System.Launch();
        }

        public void Pump() => System.Looper.Pump();

        public void AssertNoCrash() => Assert.True(System.Looper.Crashes.Count == 0, string.Join(Environment.NewLine, System.Looper.Crashes));

        public void Dispose() => AssertNoCrash();
    }
}
