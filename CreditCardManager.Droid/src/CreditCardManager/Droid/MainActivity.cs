/*
 * Hosts the Xamarin.Forms app on Android. It starts the plugins, registers the Android services in
 * the shared Unity container, loads the app and starts the ad SDKs unless the user is ad-free. It
 * also takes the card.io result from the scanner opened by the card entry page renderer and
 * publishes it through MessagingCenter. NFC tags sent to this single-task activity go to the
 * registered card reader while a callback is active.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Xamarin.Forms.Platform.Android;
using CommonServiceLocator;
using Unity;
using CreditCardManager.Droid.Services;
using CreditCardReader.Droid.Services;
using CreditCardReader.Interfaces;
using CreditCardManager.Interfaces;
using Android.Support.V4.App;
using Android.Widget;
using CreditCardManager.Models;
using Xamarin.Forms;
using Android.Content;
using Android.Gms.Ads;
using Xamarin.Facebook.Ads;

namespace CreditCardManager.Droid
{
    /// <summary>
    /// SingleTask sends a later NFC intent to the running instance through OnNewIntent instead of
    /// starting a new activity; the tech filter resource limits which tags match.
    /// </summary>
    [Activity(Label = "Credit Card Manager", Icon = "@mipmap/icon", Theme = "@style/MainTheme", MainLauncher = false, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize,LaunchMode = LaunchMode.SingleTask)]
    [IntentFilter(new[] { "android.nfc.action.TECH_DISCOVERED" }, Categories = new[] { "android.intent.category.DEFAULT" })]
    [MetaData("android.nfc.action.TECH_DISCOVERED", Resource = "@xml/nfc_tech_filter")]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            // Set before base.OnCreate and LoadApplication so the tab and toolbar layouts are in
            // place when they run.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;
            base.OnCreate(savedInstanceState);

            Rg.Plugins.Popup.Popup.Init(this, savedInstanceState);
            Plugin.Iconize.Iconize
                .With(new Plugin.Iconize.Fonts.FontAwesomeModule());

            FormsPlugin.Iconize.Droid.IconControls.Init(Resource.Styleable.Iconize_iconColor
                , Resource.Styleable.Iconize_iconColorDisabled);

            Xamarin.Forms.Forms.Init(this, savedInstanceState);

            Plugin.Fingerprint.CrossFingerprint.SetCurrentActivityResolver(() => this);

            // The container must exist before these registrations, and all of them before new
            // App(), so shared code can resolve the services. The card reader is one shared
            // instance, so NFC taps and the app use the same object.
            App.InitContainer();
            ServiceLocator.Current.GetInstance<IUnityContainer>().RegisterType<IHelperService, HelperService>();
            ServiceLocator.Current.GetInstance<IUnityContainer>().RegisterType<ILocalNotificationService, LocalNotificationService>();
            ServiceLocator.Current.GetInstance<IUnityContainer>().RegisterInstance<Context>(this);
            ServiceLocator.Current.GetInstance<IUnityContainer>().RegisterInstance<ICardReader>(new CardReader());
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Init(this, savedInstanceState);

            LoadApplication(new App());

            // Initialize the Mobile Ads SDK.
            if (!ServiceLocator.Current.GetInstance<ISettings>().IsAdFree)
            {
                try
                {
                    MobileAds.Initialize(ApplicationContext, "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX");
                    Xamarin.Facebook.Ads.AudienceNetworkAds.Initialize(this);
                }
                catch { }
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            // Passes permission results to Plugin.Permissions so its pending requests complete.
            Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The billing plugin sees every result, and the scan branch below is handled on its
            // own.
            Plugin.InAppBilling.InAppBillingImplementation.HandleActivityResult(requestCode, resultCode, data);

            if (requestCode == 101)
            {
                var creditCard = new CreditCard();

                // No result intent, or one without a scan result, counts as a cancel, and the cancel
                // message carries an empty CreditCard.
                if (data != null && data.HasExtra("io.card.payment.scanResult"))
                {
                    var scanResult = data.GetParcelableExtra("io.card.payment.scanResult").JavaCast<Card.IO.CreditCard>();

                    creditCard.cardNumber = scanResult.CardNumber;
                    creditCard.ccv = scanResult.Cvv;
                    // The month is not zero-padded, so months 1–9 give one digit fewer than months
                    // 10–12.
                    creditCard.expr = scanResult.ExpiryMonth.ToString() + scanResult.ExpiryYear.ToString();
                    creditCard.redactedCardNumber = scanResult.RedactedCardNumber;
                    creditCard.cardholderName = scanResult.CardholderName;

                    // Subscribers must register for this message name with CreditCard as the
                    // sender type.
                    MessagingCenter.Send(creditCard, "CreditCardScanSuccess");
                }
                else
                {
                    MessagingCenter.Send(creditCard, "CreditCardScanCancelled");
                }
            }
        }

        protected override void OnNewIntent(Intent intent)
        {
            try
            {
                base.OnNewIntent(intent);
                if (intent.Action == "android.nfc.action.TECH_DISCOVERED")
                {
                    // The reader is called on the UI thread. Errors inside this lambda happen
                    // later and are not caught by the surrounding try.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Taps are ignored until a callback is registered and reports IsActive, so
                        // a tag read while no screen is waiting is dropped.
                        if (ServiceLocator.Current.GetInstance<IUnityContainer>().IsRegistered<ICreditCardCallback>())
                        {
                            var callback = ServiceLocator.Current.GetInstance<ICreditCardCallback>();
                            if (callback != null && callback.IsActive)
                                ServiceLocator.Current.GetInstance<ICardReader>().OnTagDiscovered(intent.GetParcelableExtra("android.nfc.extra.TAG") as Android.Nfc.Tag);
                        }
                    });
                }
            }
            catch { }
        }
    }
}
