/*
 * Renders each PIN-pad item as a round button 66 dp across, centred in a FrameLayout of the same
 * size. A click runs the item's Command with its CommandParameter. The native view is built only
 * when an element arrives and no control exists yet. Later element changes reuse that view, so
 * Text is read only when the button is created.
 */
using System;
using CreditCardManager.Droid;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly: Xamarin.Forms.ExportRenderer(typeof(FormsPinView.Core.PinItemView), typeof(FormsPinView.Droid.PinItemViewRenderer))]

namespace FormsPinView.Droid
{
    public class PinItemViewRenderer : ViewRenderer<FormsPinView.Core.PinItemView, Android.Views.View>
    {
        RippleButton _button;

        public static void Init()
        {
        }

        public PinItemViewRenderer()
        {
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<FormsPinView.Core.PinItemView> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                if (Control == null)
                {
                    // 66 dp in whole pixels, e.g. 198 px at density 3.0, used for both the button
                    // and its layout box.
                    var size = (int)ConvertDpToPixel(66);

                    _button = new RippleButton(Context);

                    _button.SetWidth(size);
                    _button.SetHeight(size);

                    _button.SetBackgroundResource(Resource.Drawable.circle);

                    _button.Text = Element.Text;
                    // The TextSize property sets scaled pixels, and the next line then sets 36 dip
                    // instead, so the text does not follow the user's font scale.
                    _button.TextSize = 36;
                    _button.SetTextSize(Android.Util.ComplexUnitType.Dip, 36f);
                    _button.Gravity = Android.Views.GravityFlags.Center;

                    _button.OnClick += delegate (object sender, System.EventArgs args)
                    {
                        // The null-conditionals make a click do nothing once the element is gone
                        // or has no Command.
                        Element?.Command?.Execute(Element?.CommandParameter);
                    };

                    var layout = new Android.Widget.FrameLayout(Context);

                    var lp = new Android.Widget.FrameLayout.LayoutParams(size, size);

                    lp.Gravity = Android.Views.GravityFlags.Center;

                    layout.AddView(_button, lp);

                    SetNativeControl(layout);
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }


        private float ConvertDpToPixel(float dp)
        {
            // Rounded to whole pixels, so 66 dp at density 2.625 is 173.25, which becomes 173.
            float density = Context.Resources.DisplayMetrics.Density;
            return (int)Math.Round(dp * density);
        }

        private void OnButtonClick(object sender, System.EventArgs args)
        {
            Element?.Command?.Execute(Element?.CommandParameter);
        }
    }
}
