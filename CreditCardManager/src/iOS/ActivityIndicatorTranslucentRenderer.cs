/*
 * Draws ActivityIndicatorTranslucentControl on iOS as a gray native spinner on a pale,
 * half-transparent backdrop. The spinner starts animating when it is created and hides itself
 * whenever it is stopped.
 */
using UIKit;
using Xamarin.Forms.Platform.iOS;
using Xamarin.Forms;
using CreditCardManager.iOS;
using CreditCardManager.Controls;

[assembly: ExportRenderer(typeof(ActivityIndicatorTranslucentControl), typeof(ActivityIndicatorTranslucentRenderer))]
namespace CreditCardManager.iOS
{
    public class ActivityIndicatorTranslucentRenderer : ViewRenderer<ActivityIndicatorTranslucentControl, UIView>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<ActivityIndicatorTranslucentControl> e)
        {
            base.OnElementChanged(e);

            // Creates the native view only once; later element changes keep it.
            if (Control == null)
            {
                UIActivityIndicatorView pb = new UIActivityIndicatorView(UIActivityIndicatorViewStyle.Gray);
                pb.HidesWhenStopped = true;
                // RGBA 0.9, 0.9, 0.9 is light gray, and alpha 0.65 lets the page behind show
                // through.
                pb.BackgroundColor = UIKit.UIColor.FromRGBA(0.9f, 0.9f, 0.9f, 0.65f);

                pb.StartAnimating();

                SetNativeControl(pb);
            }
        }
    }
}
