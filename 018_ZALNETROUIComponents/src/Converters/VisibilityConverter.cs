/*
 * Maps a bool or bool? to WhenTrue or WhenFalse, which default to Visible and Collapsed. Null or
 * any non-bool value counts as false.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ZALNETRO.UIComponents.Converters
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    [ValueConversion(typeof(bool?), typeof(Visibility))]
    public class VisibilityConverter : IValueConverter
    {
        public Visibility WhenTrue { get; set; }

        public Visibility WhenFalse { get; set; } = Visibility.Collapsed;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var isVisible = value as bool? ?? false;

            return (isVisible) ? WhenTrue : WhenFalse;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Back conversion yields true only for a value equal to WhenTrue. A non-Visibility
            // value is treated as WhenFalse.
            var visibility = value as Visibility? ?? WhenFalse;

            return visibility == WhenTrue;
        }
    }
}
