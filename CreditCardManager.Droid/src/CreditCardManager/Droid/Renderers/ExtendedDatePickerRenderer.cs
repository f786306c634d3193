/*
 * Makes the native date picker's background transparent once both the native control and the Forms
 * element exist.
 */
using Android.Content;
using Android.Graphics;
using CreditCardManager.Controls;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;

[assembly: ExportRenderer(typeof(ExtendedDatePicker), typeof(CreditCardManager.Droid.Renderers.ExtendedDatePickerRenderer))]

namespace CreditCardManager.Droid.Renderers
{
    public class ExtendedDatePickerRenderer : DatePickerRenderer
    {
        public ExtendedDatePickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);

            // On detach NewElement is null, so nothing is restyled.
            if (Control == null || e.NewElement == null)
            {
                return;
            }

            Control?.SetBackgroundColor(Android.Graphics.Color.Transparent);
        }
    }
}
