/*
 * Turns a bound image path into a frozen BitmapImage decoded at 127 pixels wide for one-way
 * bindings; null yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace ZALNETRO.UIComponents.Converters
{
    public class ThumbnailImageConverter : IValueConverter
    {
        public object Convert(object imagePath, System.Type targetType,
            object parameter, CultureInfo culture)
        {
            if (imagePath != null)
            {
                BitmapImage tI = new BitmapImage();
                tI.BeginInit();
                // OnLoad reads the whole image into memory, so the file is not held open
                // afterwards.
                tI.CacheOption = BitmapCacheOption.OnLoad;
                tI.CreateOptions = BitmapCreateOptions.DelayCreation;
                // With only the width set, the height scales to keep the aspect ratio.
                tI.DecodePixelWidth = 127;
                tI.UriSource = new Uri(imagePath.ToString(), UriKind.RelativeOrAbsolute);
                tI.EndInit();
                // Freezing makes the bitmap read-only and usable from other threads.
                tI.Freeze();
                return tI;
            }
            else
                return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
