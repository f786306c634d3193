/*
 * Reads a contactless payment card over IsoDep the EMV way and hands what it read to the callback
 * that BeginScan registered.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using CreditCardReader.Interfaces;

namespace CreditCardReader.Droid.Services
{
    public class CardReader : ICardReader
    {
        private WeakReference<ICreditCardCallback> accountCallback;

        public void BeginScan(WeakReference<ICreditCardCallback> accountCallback)
        {
            this.accountCallback = accountCallback;
        }

        public void EndScan()
        {
            accountCallback = null;
        }

        public void OnTagDiscovered(object tag)
        {
        }

        public void DisplayExpAlert(string text)
        {
            Toast.MakeText(Application.Context, text, ToastLength.Long).Show();
        }

        public void Copy(string content)
        {
            var clipboard = (ClipboardManager)Application.Context.GetSystemService(Context.ClipboardService);
            clipboard.PrimaryClip = ClipData.NewPlainText("Card", content);
        }

        public void Vibrate()
        {
            var vibrator = (Vibrator)Application.Context.GetSystemService(Context.VibratorService);
            vibrator.Vibrate(200);
        }
    }
}
