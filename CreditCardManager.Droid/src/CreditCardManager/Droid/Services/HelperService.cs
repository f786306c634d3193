/*
 * Gives the shared code three platform helpers: the app's private data folder, the shorter screen
 * side in dp, and writing a CSV file to the public Documents folder.
 */
using Android.Content;
using Android.Util;
using CommonServiceLocator;
using CreditCardManager.Interfaces;
using System;
using System.IO;
using System.Threading.Tasks;

namespace CreditCardManager.Droid.Services
{
    public class HelperService : IHelperService
    {
        public string GetDatabasePath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }

        public double GetScreenWidth()
        {
            Context context = ServiceLocator.Current.GetInstance<Context>();

            // Density is pixels per dp, so dividing by it converts pixels to dp. For example,
            // 1080x1920 pixels at 3.0 gives 360x640, and the method returns 360.
            var density = context.Resources.DisplayMetrics.Density;

            var screenWidth = context.Resources.DisplayMetrics.WidthPixels / density;
            var screenHeight = context.Resources.DisplayMetrics.HeightPixels / density;

            return screenWidth > screenHeight ? screenHeight : screenWidth; // return smaller width
        }

        /// <summary>
        /// Returns "Documents/fileName" on success. It returns an empty string when external
        /// storage is not mounted or the write throws. The writer opens with append false, so an
        /// existing file is overwritten.
        /// </summary>
        public async Task<string> SaveFile(string csv, string fileName)
        {
            if (Android.OS.Environment.ExternalStorageState == Android.OS.Environment.MediaMounted)
            {
                Java.IO.File dir = Android.OS.Environment.GetExternalStoragePublicDirectory(
                   Android.OS.Environment.DirectoryDocuments);

                if (!dir.Exists())
                {
                    dir.Mkdirs();
                }

                Java.IO.File csvFile = new Java.IO.File(dir, fileName);

                try
                {
                    using (Java.IO.FileWriter fileWriter = new Java.IO.FileWriter(csvFile, false))
                    {
                        await fileWriter.WriteAsync(csv);
                        await fileWriter.FlushAsync();
                    }
                }
                catch
                {
                    return string.Empty;
                }

                // dir.Name is only the last folder name, so this is a short label and not a full
                // path.
                return dir.Name + "/" + fileName;
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
