using System;
using System.Windows;
using System.Windows.Data;

namespace ZALNETRO.UIComponents.Converters.CircularProgressBar
{
    /// <summary>
    /// Convert an arc progress value to a position (point)
    /// on the circumference of a circle.
    /// </summary>
    public class ArcEndPointConverter
        : IMultiValueConverter
    {
        /// <summary>
        /// Convert the current value to its appropiate position on the circle
        /// </summary>
        /// <param name="values">
        /// Four values; the first is the circle's diameter, the second the current value in the
        /// progress range, the third the minimum value allowed in the progress range and the fourth
        /// the maximum. An optional fifth value, allows you to directly provide a proportion value
        ///  for the arc (in the range 0.0 - 1.0).
        /// </param>
        public object Convert(
            object[] values,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture
            )
        {
            // Needs at least four values. Fewer throws before any check.
            var sizeRaw = values[0];
            var valueRaw = values[1];
            var minRaw = values[2];
            var maxRaw = values[3];

            var size = LocalEx.ExtractDouble(sizeRaw);
            var arcProgress = LocalEx.ExtractDouble(valueRaw);
            var minValue = LocalEx.ExtractDouble(minRaw);
            var maxValue = LocalEx.ExtractDouble(maxRaw);
            // Only boxed doubles are accepted. An int, an unset value or an infinity gives NaN,
            // and the point keeps its last value.
            if (LocalEx.AnyNan(new[] { size, arcProgress, minValue, maxValue }))
                return Binding.DoNothing;

            if (values.Length == 5)
            {
                var directProportion = LocalEx.ExtractDouble(values[4]);
                // A direct proportion of zero or less is ignored and the bound value is used.
                if (!double.IsNaN(directProportion) && directProportion > 0.0)
                    arcProgress = (maxValue - minValue) * directProportion;
            }

            // If the max value is less than the min value or its equal to it,
            // the current value is the max value and the progress is 1.0 (100% complete)

            var proportionAvailable = (maxValue - minValue);
            // An empty or inverted range draws a full circle. For example, value 25 in 0..100
            // gives position 0.25.
            var arcPosition = (maxValue <= minValue)
                ? 1.0
                : (arcProgress - minValue) / proportionAvailable;

            // Position 0 maps to 0 degrees and 1 maps to 360. Values outside 0..1 wrap around the
            // circle.
            var degrees = 360 * arcPosition;
            var radians = degrees * (Math.PI / 180);

            var radius = (size/2);
            var point = new Point(size/2, size/2);
            // Sine and cosine are swapped below so that 0 is the top and angles run clockwise.
            // Size 100 at position 0.25 gives (100, 50), the right edge.
            var x = Math.Cos(radians) * radius;
            var y = Math.Sin(radians) * radius;

            // Here we add the x and y values to the current position of
            // the circle's center to translate it to its appropriate position
            // on the edge of the circle
            return new Point(point.X + y, point.Y - x);
        }

        public object[] ConvertBack(
            object value, 
            Type[] targetTypes,
            object parameter,
            System.Globalization.CultureInfo culture
            )
        {
            throw new NotSupportedException();
        }
    }
}
