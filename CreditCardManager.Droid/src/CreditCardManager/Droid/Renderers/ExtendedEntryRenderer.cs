/*
 * Hides the native underline of an ExtendedEntry whose HasBorder is false, and leaves bordered
 * entries unchanged.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using CreditCardManager.Controls;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;

[assembly: ExportRenderer(typeof(ExtendedEntry), typeof(CreditCardManager.Droid.Renderers.ExtendedEntryRenderer))]

namespace CreditCardManager.Droid.Renderers
{
    public class ExtendedEntryRenderer : EntryRenderer
    {
        public ExtendedEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            if (Control == null || e.NewElement == null)
            {
                return;
            }

            // Every element this renderer receives must be an ExtendedEntry; a plain Entry would
            // throw an InvalidCastException here.
            if (!((ExtendedEntry)e.NewElement).HasBorder)
            {
                // API 21 and later clear the underline through the background tint. Older versions
                // apply a transparent color filter to the background drawable instead.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                {
                    Control.BackgroundTintList = ColorStateList.ValueOf(Android.Graphics.Color.Transparent);
                    return;
                }

                Control.Background.SetColorFilter(Android.Graphics.Color.Transparent, PorterDuff.Mode.SrcAtop);
            }
        }
    }
}
