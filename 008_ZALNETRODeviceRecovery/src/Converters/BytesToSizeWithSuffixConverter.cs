/*
 * Formats a numeric byte count as a size string with a suffix through FormatUtils.FormatFileSize.
 * When the value cannot become an unsigned 64-bit number, it falls back to the text for zero.
 */
#region usings

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using ZALNETRO.Utils;

#endregion

namespace ZALNETRO.DeviceRecovery.Converters
{
    public class BytesToSizeWithSuffixConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try {
				return FormatUtils.FormatFileSize((ulong)System.Convert.ChangeType(value, TypeCode.UInt64));
			} catch(Exception) {
				return FormatUtils.FormatFileSize(0);
			}
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
