using System;
using System.Windows;
using System.Windows.Data;

namespace ZALNETRO.UIComponents.Converters.CircularProgressBar
{
    /// <summary>
    /// Determines if the current progress value is in the first or second half,
    /// in order to determine the size of the arc.
    /// </summary>
    public class LargeArcConverter
        : IMultiValueConverter
    {
        /// <summary>
        /// Convert the current value to true or false.
        /// </summary>
        /// <param name="values">
        /// Three values; the first is the current value in the
        /// progress range, the second is the minimum value allowed in the progress range and the
        /// third is the maximum. An optional fourth value, allows you to directly provide a proportion value
        /// for the arc (in the range 0.0 - 1.0).
        /// </param>
        public object Convert(
            object[] values,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture
            )
        {
            // Needs at least three values, the same ones as ArcEndPointConverter minus the
            // diameter.
            var valueRaw = values[0];
            var minRaw = values[1];
            var maxRaw = values[2];

            var arcProgress = LocalEx.ExtractDouble(valueRaw);
            var minValue = LocalEx.ExtractDouble(minRaw);
            var maxValue = LocalEx.ExtractDouble(maxRaw);
            // Non-double or infinite input leaves the flag unchanged rather than flipping the arc.
            if (LocalEx.AnyNan(new[] { arcProgress, minValue, maxValue }))
                return Binding.DoNothing;

            // The optional proportion is the fourth value here, not the fifth.
            if (values.Length == 4)
            {
                var directProportion = LocalEx.ExtractDouble(values[3]);
                if (!double.IsNaN(directProportion) && directProportion > 0.0)
                    arcProgress = (maxValue - minValue) * directProportion;
            }

            // Return true if the percentage difference between the maximum and minimum
            // values is greater than half.
            var proportionAvailable = (maxValue - minValue);
            // Must match ArcEndPointConverter's position so the flag agrees with the drawn end
            // point.
            var arcPosition = (maxValue <= minValue)
                ? 1.0
                : (arcProgress - minValue) / proportionAvailable;
            // Exactly half is not a large arc. Value 60 in 0..100 gives 0.6, which is true, and an
            // empty range gives true.
            return arcPosition > 0.5;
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
