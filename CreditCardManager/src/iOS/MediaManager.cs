/*
 * Provides IMediaManager on iOS and is registered as a Xamarin.Forms dependency. The two
 * callback-taking methods present a UIImagePickerController, either for the photo library or for
 * the camera, from the navigation controller of the current tab. A picked image is encoded as PNG
 * and written to FileManager.NewImagePath. The file's path is then passed to the stored callback
 * and the picker is dismissed. Cancelling passes null to the callback instead. The parameterless
 * TakeSinglePicture pushes a CameraControl onto the navigation stack and stores no callback.
 */
using System;
using System.IO;
using CreditCardManager.Controls;
using CreditCardManager.Interfaces;
using UIKit;
using Xamarin.Forms;
using Xamarin.Forms.Platform.iOS;

[assembly: Dependency(typeof(CreditCardManager.iOS.MediaManager))]
namespace CreditCardManager.iOS
{
    public class MediaManager : IMediaManager
    {
        public System.Action<string> SinglePictureCallback { get; set; }

        public void PickSinglePictureFromLibrary(System.Action<string> onCompleted)
        {
            SinglePictureCallback = onCompleted;

            var uiImagePickerController = new UIImagePickerController();
            uiImagePickerController.FinishedPickingMedia += OnPhotoSelected;
            uiImagePickerController.Canceled += OnCancelPhotoSelected;
            UINavigationController pageToUse = GetNavigationPage();
            pageToUse.PresentViewController(uiImagePickerController, true, null);
        }

        /// <summary>
        /// Shared by both pickers; the callback must have been set before the picker was shown, or
        /// invoking it fails.
        /// </summary>
        private async void OnPhotoSelected(object sender, UIImagePickerMediaPickedEventArgs e)
        {
            UIImage image = e.OriginalImage;

            string path = FileManager.NewImagePath;

            byte[] bytes;

            // The image is re-encoded as PNG, whatever format it came in, and copied from native
            // memory into a managed array before being written to disk.
            using (var data = image.AsPNG())
            {
                bytes = new byte[data.Length];
                // Convert.ToInt32 throws OverflowException if the encoded data is larger than
                // int.MaxValue bytes.
                System.Runtime.InteropServices.Marshal.Copy(data.Bytes, bytes, 0, Convert.ToInt32(data.Length));
            }
            File.WriteAllBytes(path, bytes);
            // The callback runs before the picker is dismissed, with the path of the newly written
            // file.
            SinglePictureCallback(path);

            UINavigationController pageToUse = GetNavigationPage();
            pageToUse.DismissViewController(true, null);
        }

        private void OnCancelPhotoSelected(object sender, EventArgs e)
        {
            // A null path tells the caller that the user cancelled.
            SinglePictureCallback(null);

            UINavigationController pageToUse = GetNavigationPage();
            pageToUse.DismissViewController(true, null);
        }

        private UINavigationController GetNavigationPage()
        {
            // Requires App.MainPage to be a MainTabbedPage whose current tab renders as a
            // UINavigationController; otherwise the casts throw InvalidCastException.
            return (UINavigationController)Platform.GetRenderer(((MainTabbedPage)CreditCardManager.App.Current.MainPage).CurrentPage);
        }

        public void TakeSinglePicture(Action<string> onCompleted)
        {
            SinglePictureCallback = onCompleted;

            var picker = new UIImagePickerController();
            // Setting the source to Camera is the only difference from the library picker; the
            // same handlers process the result.
            picker.SourceType = UIImagePickerControllerSourceType.Camera;
            picker.FinishedPickingMedia += OnPhotoSelected;
            picker.Canceled += OnCancelPhotoSelected;

            UINavigationController pageToUse = GetNavigationPage();
            pageToUse.PresentViewController(picker, true, null);
        }
        public void TakeSinglePicture()
        {
            UINavigationController pageToUse = GetNavigationPage();
            var controller = new CameraControl(pageToUse);

            pageToUse.PushViewController(controller, true);
        }
    }
}
