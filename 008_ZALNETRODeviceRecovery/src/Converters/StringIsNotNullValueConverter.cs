/*
 * Returns true for any non-null bound value of any type, so an empty string also gives true; only
 * null gives false.
 */
using System;
using System.Windows.Data;

namespace ZALNETRO.DeviceRecovery.Converters
{
    public class StringIsNotNullValueConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
