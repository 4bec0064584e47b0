using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace ZALNETRO.Utils
{
    public static class ImageUtils
    {
        private const int ThumbnailWidth = 320;
        private const int ThumbnailHeight = 240;

        /// <summary>
        /// Writes a JPEG of the image shrunk to fit 320x240 (never enlarged); false when the source can't be read.
        /// </summary>
        public static bool ResizeImageFromFilePath(string sourcePath, string destinationPath)
        {
            try
            {
                using (var image = Image.FromFile(sourcePath))
                {
                    var scale = Math.Min(1d, Math.Min((double)ThumbnailWidth / image.Width, (double)ThumbnailHeight / image.Height));
                    using (var thumbnail = new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale))))
                    {
                        thumbnail.Save(destinationPath, ImageFormat.Jpeg);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
