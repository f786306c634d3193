/*
 * Makes the native picker's background transparent.
 */
using Android.Content;
using Android.Graphics;
using CreditCardManager.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ExtendedPicker), typeof(CreditCardManager.Droid.Renderers.ExtendedPickerRenderer))]

namespace CreditCardManager.Droid.Renderers
{
    public class ExtendedPickerRenderer : PickerRenderer
    {
        public ExtendedPickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);

            // When no native control exists yet, the null-conditional call skips this step.
            Control?.SetBackgroundColor(Android.Graphics.Color.Transparent);
        }
    }
}
