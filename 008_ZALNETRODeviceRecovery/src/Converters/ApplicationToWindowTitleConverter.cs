/*
 * Value converter that shows the title of the application's main window when bound to an App
 * object. Any other value, including null, yields an empty string, and converting back is not
 * supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ZALNETRO.DeviceRecovery.Converters
{
    public class ApplicationToWindowTitleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var app = value as App;

            return app?.MainWindow.Title ?? string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
