using System;
using System.Windows.Media.Imaging;

namespace Folder_Sync_Lord.Classes
{
    /// <summary>
    /// Small helpers shared by the windows.
    /// </summary>
    class Methods
    {
        /// <summary>
        /// Loads the image file at the path fully into memory, so the file is not kept open.
        /// </summary>
        public BitmapImage GetImage(string path)
        {
            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            bi.CacheOption = BitmapCacheOption.OnLoad;
            bi.UriSource = new Uri(path, UriKind.Absolute);
            bi.EndInit();
            return bi;
        }

        /// <summary>
        /// Size as text: under 1024 bytes as "N B", otherwise in KB, MB, GB or TB (base 1024)
        /// with two decimals.
        /// </summary>
        public string FileSize(long bytes)
        {
            if (bytes < 1024)
            {
                return bytes + " B";
            }

            string[] units = { "KB", "MB", "GB", "TB" };
            double size = bytes / 1024.0;
            int unit = 0;
            while ((size >= 1024) && (unit < units.Length - 1))
            {
                size = size / 1024;
                unit++;
            }
            return size.ToString("0.00") + " " + units[unit];
        }
    }
}
