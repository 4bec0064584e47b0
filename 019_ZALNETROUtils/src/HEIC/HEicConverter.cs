using System;
using System.IO;
using System.Linq;
using System.Text;
using ImageMagick;

namespace ZALNETRO.Utils.HEIC
{
    /// <summary>
    /// HEIC photos to JPEG through Magick.NET (its native library decodes HEIC, also under Mono).
    /// </summary>
    public static class HEicConverter
    {
        private static readonly string[] HeicBrands = { "heic", "heix", "hevc", "hevx", "heim", "heis", "hevm", "hevs", "mif1", "msf1" };

        /// <summary>
        /// True when the file starts with an ISO-BMFF "ftyp" box of a HEIF/HEIC brand.
        /// </summary>
        public static bool IsHEIC(string path)
        {
            try
            {
                var header = new byte[12];
                using (var stream = File.OpenRead(path))
                {
                    if (stream.Read(header, 0, header.Length) < header.Length) return false;
                }
                return Encoding.ASCII.GetString(header, 4, 4) == "ftyp" && HeicBrands.Contains(Encoding.ASCII.GetString(header, 8, 4));
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool ConvertToJPG(string sourcePath, string destinationPath)
        {
            try
            {
                using (var image = new MagickImage(sourcePath))
                {
                    image.Format = MagickFormat.Jpeg;
                    image.Write(destinationPath);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>A JPEG shrunk to fit width x height, keeping the aspect ratio.</summary>
        public static bool CreateThumbnailFromJPG(string sourcePath, string destinationPath, int width, int height)
        {
            try
            {
                using (var image = new MagickImage(sourcePath))
                {
                    image.Thumbnail((uint)width, (uint)height);
                    image.Format = MagickFormat.Jpeg;
                    image.Write(destinationPath);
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
