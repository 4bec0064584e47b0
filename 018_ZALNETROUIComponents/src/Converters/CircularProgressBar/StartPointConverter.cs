using System;
using System.Windows;
using System.Windows.Data;

namespace ZALNETRO.UIComponents.Converters.CircularProgressBar
{
    /// <summary>
    /// Converts the width/height into the starting point for an
    /// arc geometry figure.
    /// </summary>
    public class StartPointConverter
        : IValueConverter
    {

        /// <summary>
        /// Convert the control's width into the start point for the arc
        /// (halfway across the top).
        /// </summary>
        /// <param name="value">The control's width.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used</param>
        /// <param name="culture">Not used.</param>
        /// <returns>Starting point</returns>
        [Obsolete]
        public object Convert(
            object value, 
            Type targetType,
            object parameter, 
            System.Globalization.CultureInfo culture
            )
        {
            // Only a positive double is used, e.g. width 200 gives (100, 0), the top centre and
            // the arc converters' zero position.
            if (value is double && (double)value > 0.0)
                return new Point((double)value / 2, 0);

            // A zero, negative or non-double width gives (0, 0).
            return default(Point);
        }

        [Obsolete]
        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture
            )
        {
            // ConvertBack does nothing here instead of throwing.
            return Binding.DoNothing;
        }
    }
}
