/*
 * Draws ActivityIndicatorControl on iOS as a large white native spinner. The spinner starts
 * animating as soon as it is created and hides itself whenever it stops.
 */
using UIKit;
using Xamarin.Forms.Platform.iOS;
using Xamarin.Forms;
using CreditCardManager.iOS;
using CreditCardManager.Controls;

[assembly: ExportRenderer(typeof(ActivityIndicatorControl), typeof(ActivityIndicatorRenderer))]
namespace CreditCardManager.iOS
{
    public class ActivityIndicatorRenderer : ViewRenderer<ActivityIndicatorControl, UIView>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<ActivityIndicatorControl> e)
        {
            base.OnElementChanged(e);

            // Builds the native view only on the first element change; later changes reuse the
            // existing spinner.
            if (Control == null)
            {
                UIActivityIndicatorView pb = new UIActivityIndicatorView(UIActivityIndicatorViewStyle.WhiteLarge);
                pb.HidesWhenStopped = true;

                pb.StartAnimating();

                SetNativeControl(pb);
            }
        }
    }
}
