/*
 * Renders AdControlView as a Google Mobile Ads AdView. On first attach it sets the Forms element's
 * height from the screen height in dp, or to 0 when ISettings.IsAdFree is true. It then creates
 * the AdView and requests an ad only when ads are not removed. ISettings comes from
 * ServiceLocator, which must be configured before this renderer runs.
 */
using Android.Content;
using CreditCardManager.Controls;
using Plugin.InAppBilling;
using Xamarin.Forms.Platform.Android;
using System.ComponentModel;
using Android.Gms.Ads;
using Android.Views;
using CommonServiceLocator;
using CreditCardManager.Interfaces;
using CreditCardManager.Services;
using Android.Widget;

[assembly: Xamarin.Forms.ExportRenderer(typeof(CreditCardManager.Controls.AdControlView), typeof(CreditCardManager.Droid.Renderers.AdMobViewRenderer))]

namespace CreditCardManager.Droid.Renderers
{
    public class AdMobViewRenderer : ViewRenderer<AdControlView, AdView>
    {
        private string bannerId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

        public AdMobViewRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<AdControlView> e)
        {
            base.OnElementChanged(e);

            base.OnElementChanged(e);

            // Checking that Control is null makes sure the native view is created only once per
            // renderer.
            if (e.NewElement != null && Control == null)
            {
                e.NewElement.HeightRequest = GetSmartBannerDpHeight();
                SetNativeControl(CreateAdView());
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == "AdUnitId")
            {
                // Any change to AdUnitId resets the native view to the fixed bannerId.
                Control.AdUnitId = bannerId;
            }
        }

        /// <summary>
        /// Screen height in dp is sorted into three bands: up to 400 gives 32, up to 720 gives 50,
        /// and above that gives 90. For example, 1920 pixels at density 3.0 is 640 dp, which gives
        /// 50.
        /// </summary>
        int GetSmartBannerDpHeight()
        {
            if (!CommonServiceLocator.ServiceLocator.Current.GetInstance<ISettings>().IsAdFree)
            {
                float screenHeight = Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density;

                if (screenHeight <= 400)
                {
                    return 32;
                }
                else if (screenHeight > 400 && screenHeight <= 720)
                {
                    return 50;
                }
                else
                {
                    return 90;
                }
            }
            else
            {
                return 0;
            }
        }

        AdView CreateAdView()
        {
            AdView adView = new AdView(Context)
            {
                AdSize = AdSize.SmartBanner,
                AdUnitId = bannerId
            };

            adView.LayoutParameters = new LinearLayout.LayoutParams(
                ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            // When ads are removed, the view is returned without loading an ad, and the element's
            // height of 0 keeps it hidden.
            if (CommonServiceLocator.ServiceLocator.Current.GetInstance<ISettings>().IsAdFree)
            {
                return adView;
            }

            // Errors while loading an ad are swallowed, so the page still renders without one.
            try
            {
                AdRequest.Builder adRequestBuilder = new AdRequest.Builder();
                adView.LoadAd(adRequestBuilder.Build());
            }
            catch
            {
            }

            return adView;
        }
    }
}
