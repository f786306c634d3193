/*
 * Checks what the Android renderers produce. The ad banner's height depends on screen size, and
 * the banner goes away after the ad-free purchase once the app restarts. Borderless entries,
 * pickers and date pickers get transparent backgrounds. Card list rows show selection with the
 * BackgroundColor resource, and PIN keys render as native buttons that unlock the app. The native
 * views are reached through the Forms Platform renderer lookups.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Gms.Ads;
using CommonServiceLocator;
using CreditCardManager.Controls;
using CreditCardManager.Droid;
using CreditCardManager.Interfaces;
using CreditCardManager.Views;
using FormsPinView.Core;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Drawables = Android.Graphics.Drawables;

namespace CreditCardManager.Tests
{
    public class RendererTests
    {
        /// <summary>A store that holds the ad-free purchase: set among the tests only.</summary>
        sealed class PaidStore : IInAppBilling
        {
            /// <summary>
            /// Every call returns the same purchase of "cmadfree", so a query for purchases and a
            /// new purchase both report the ad-free item as bought.
            /// </summary>
            static readonly InAppBillingPurchase AdFree = new InAppBillingPurchase { Id = "1", ProductId = "cmadfree", State = PurchaseState.Purchased };

            public Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase) => Task.FromResult(true);
            public Task DisconnectAsync() => Task.CompletedTask;
            public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType) => Task.FromResult<IEnumerable<InAppBillingPurchase>>(new[] { AdFree });
            public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload) => Task.FromResult(AdFree);
        }

        static AdView Banner(AppHost app, out AdControlView banner)
        {
            banner = app.Screen.Find<AdControlView>();
            // The banner's renderer wraps an AdView, which records the ad requests made to it.
            return ((ViewRenderer<AdControlView, AdView>)Platform.GetRenderer(banner)).Control;
        }

        /// <summary>
        /// Takes the first child of the renderer's view group, which the tests treat as the native
        /// control whose background and tint they inspect.
        /// </summary>
        static Android.Views.View Native(VisualElement element) => ((Android.Views.ViewGroup)Platform.GetRenderer(element).View).GetChildAt(0);

        [Theory]
        [InlineData(1920, 3.0f, 50)]
        [InlineData(800, 2.0f, 32)]
        [InlineData(2560, 2.0f, 90)]
        public void BannerHeightFollowsTheScreenHeightAndIsGoneAfterTheAdFreePurchase(int heightPixels, float density, int bannerHeight)
        {
            using var app = new AppHost(s => s.DisplayMetrics = new Android.Util.DisplayMetrics { WidthPixels = 1080, HeightPixels = heightPixels, Density = density });
            // Both ad SDKs must be started at launch, one with the application and one with the
            // activity.
            Assert.Same(app.System.Application, MobileAds.StartedWith);
            Assert.Same(app.Activity, Xamarin.Facebook.Ads.AudienceNetworkAds.StartedWith);
            var adView = Banner(app, out var banner);
            Assert.Equal(bannerHeight, banner.HeightRequest);
            Assert.Single(adView.Requests);

            CrossInAppBilling.Current = new PaidStore();
            app.Menu("Settings");
            app.Screen.Tap("One-time payment");
            // The purchase alone does not hide the banner: the ads go away only after a restart.
            Assert.Contains("[dialog] Card Manager: Thank you for your purchase! Please restart the app to remove the ads.", app.Text);
            app.Screen.Answer("OK");
            Assert.True(ServiceLocator.Current.GetInstance<ISettings>().IsAdFree);

            app.Restart();
            // After the restart neither SDK was started with the new application or activity.
            Assert.NotSame(app.System.Application, MobileAds.StartedWith);
            Assert.NotSame(app.Activity, Xamarin.Facebook.Ads.AudienceNetworkAds.StartedWith);
            adView = Banner(app, out banner);
            Assert.Equal(0, banner.HeightRequest);
            // An ad-free banner is sized to 0 and sends no ad request.
            Assert.Empty(adView.Requests);
        }

        [Fact]
        public void FormControlsAreBorderlessAndTransparentCardRowsShowSelectionAndNativePinKeysUnlock()
        {
            using var app = new AppHost();
            app.Screen.Tap("Add");
            var entries = app.Screen.FindAll<ExtendedEntry>().Where(e => !e.HasBorder).ToList();
            Assert.NotEmpty(entries);
            // A transparent tint (0) on borderless entries removes the native underline colour.
            Assert.All(entries, e => Assert.Equal(0, Native(e).BackgroundTintList.DefaultColor));
            var pickers = app.Screen.FindAll<ExtendedPicker>().ToList();
            Assert.NotEmpty(pickers);
            Assert.All(pickers, p => Assert.Equal(0, ((Drawables.ColorDrawable)Native(p).Background).Color.ToArgb()));
            app.Screen.Back();

            app.AddCard("Visa A");
            app.AddCard("Visa B", last4: "2222");
            var list = app.Screen.Find<ListView>();
            // Finds a row's cell by its view model's Description and returns the native view that
            // its cell renderer built.
            Android.Views.View Row(string text) => Platform.GetCellRenderer(((ITemplatedItemsView<Cell>)list).TemplatedItems
                .Single(c => ((ViewModels.CreditCardViewModel)c.BindingContext).Description == text)).NativeView;
            var unselected = Row("Visa A").Background;
            app.Screen.TapRow("Visa A");
            app.Screen.Back();
            var backgroundColor = ((Color)Application.Current.Resources["BackgroundColor"]).ToAndroid().ToArgb();
            // A tapped row takes the BackgroundColor resource as a plain ColorDrawable.
            Assert.Equal(backgroundColor, ((Drawables.ColorDrawable)Row("Visa A").Background).Color.ToArgb());
            app.Screen.TapRow("Visa B");
            app.Screen.Back();
            // Selecting another row must restore the first row's own earlier drawable, the same
            // object, not a copy of it.
            Assert.Same(unselected, Row("Visa A").Background);
            Assert.Equal(backgroundColor, ((Drawables.ColorDrawable)Row("Visa B").Background).Color.ToArgb());

            app.Menu("Transactions");
            app.Screen.Tap("Add");
            Assert.Equal(0, ((Drawables.ColorDrawable)Native(app.Screen.Find<ExtendedDatePicker>()).Background).Color.ToArgb());

            app.Menu("Settings");
            app.Screen.Type("Enter PIN", "1234");
            app.Screen.Type("Confirm PIN", "1234");
            // Setting a PIN makes the app ask for it at the next start, which the restart below
            // brings up.
            app.Screen.Answer("OK");
            app.Restart();
            foreach (var digit in "1234")
            {
                var key = app.Screen.FindAll<PinItemView>().Single(k => k.Text == digit.ToString());
                // Each PIN key is rendered as a RippleButton inside its view group, whose text
                // must match the key.
                var button = (RippleButton)((Android.Views.ViewGroup)Native(key)).GetChildAt(0);
                Assert.Equal(key.Text, button.Text);
                button.PerformClick();
                // Pump runs the UI work queued by the click, so each digit is taken before the
                // next one.
                app.Pump();
            }
            Assert.IsType<HomeView>(app.Screen.Page);
        }
    }
}
