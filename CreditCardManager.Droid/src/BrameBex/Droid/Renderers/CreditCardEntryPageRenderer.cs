/*
 * Opens the card.io camera scanner as soon as a CreditCardEntryPage is attached, copying the
 * page's cardIOConfig options into the launch intent. The scan result comes back to the activity
 * under request code 101, where it becomes a CreditCard message. The renderer itself draws
 * nothing.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using CreditCardManager.Droid;
using CreditCardManager.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CreditCardEntryPage), typeof(BrameBex.Droid.Renderers.CreditCardEntryPageRenderer))]

namespace BrameBex.Droid.Renderers
{
    public class CreditCardEntryPageRenderer : PageRenderer
	{
        private CreditCardEntryPage ccPage;
		
		public CreditCardEntryPageRenderer() {}
		protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
		{
			base.OnElementChanged(e);

			// Runs only on first attach, so re-attaching or detaching does not launch the scanner
			// again.
			if (e.OldElement != null || this.Element == null)
				return;

			this.ccPage = e.NewElement as CreditCardEntryPage;
			var activity = this.Context as Activity;
			var scanIntent = new Intent (activity, typeof (Card.IO.CardIOActivity));
			scanIntent.PutExtra ("io.card.payment.requireExpiry", this.ccPage.cardIOConfig.RequireExpiry);
			scanIntent.PutExtra ("io.card.payment.requireCVV", this.ccPage.cardIOConfig.RequireCvv);
			scanIntent.PutExtra ("io.card.payment.requirePostalCode", this.ccPage.cardIOConfig.RequirePostalCode);
			scanIntent.PutExtra ("io.card.payment.hideLogo", this.ccPage.cardIOConfig.HideCardIOLogo);
			scanIntent.PutExtra ("io.card.payment.requireCardholderName", this.ccPage.cardIOConfig.CollectCardholderName);
			scanIntent.PutExtra ("io.card.payment.intentSenderIsPayPal", false);

			// These optional extras are added only when set, otherwise card.io uses its own
			// defaults.
			if (!string.IsNullOrEmpty(this.ccPage.cardIOConfig.Localization))
			{
				scanIntent.PutExtra ("io.card.payment.languageOrLocale", this.ccPage.cardIOConfig.Localization);
			}

            if (!string.IsNullOrEmpty(this.ccPage.cardIOConfig.ScanInstructions))
            {
                scanIntent.PutExtra("io.card.payment.scanInstructions", this.ccPage.cardIOConfig.ScanInstructions);
            }
            // Request code 101 must match the check in MainActivity.OnActivityResult, or the
            // result is ignored.
            activity.StartActivityForResult (scanIntent, 101);
		}
	}
}
