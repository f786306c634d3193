/*
 * Starts Android activities to pick or capture a photo. The library picker uses request code 0 and
 * both camera variants use request code 1. The callback-taking methods only store the callback in
 * a public property, to be read when the activity result arrives. The camera intents ask the
 * camera app to write the image to a file at FileManager.NewImagePath.
 */
using Java.IO;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Provider;
using Com.Theartofdev.Edmodo.Cropper;
using CreditCardManager.Interfaces;
using Plugin.CurrentActivity;
using Xamarin.Forms;

namespace CreditCardManager.Droid
{
    public class MediaManager : IMediaManager
    {
        public System.Action<string> SinglePictureCallback { get; set; }

        public void PickSinglePictureFromLibrary(System.Action<string> onCompleted)
        {
            // Each call replaces the previous callback, so only one pending picture request is
            // tracked at a time.
            SinglePictureCallback = onCompleted;

            var imageIntent = new Intent();
            imageIntent.SetType("image/*");
            imageIntent.SetAction(Intent.ActionGetContent);
            ((Android.App.Activity)Forms.Context).StartActivityForResult(Intent.CreateChooser(imageIntent, "Select photo"), 0);
        }

        public void TakeSinglePicture(System.Action<string> onCompleted)
        {
            SinglePictureCallback = onCompleted;

            Intent intent = new Intent(MediaStore.ActionImageCapture);
            File file = new File(FileManager.NewImagePath);
            // ExtraOutput makes the camera save the full image to this file URI rather than
            // returning a thumbnail.
            intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(file));
            ((Android.App.Activity)Forms.Context).StartActivityForResult(intent, 1);
        }

        /// <summary>
        /// Unlike the overload above, this one stores no callback and launches from
        /// CrossCurrentActivity's activity instead of Forms.Context.
        /// </summary>
        public void TakeSinglePicture()
        {
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            File file = new File(FileManager.NewImagePath);
            intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(file));
            CrossCurrentActivity.Current.Activity.StartActivityForResult(intent, 1);
        }
    }
}
