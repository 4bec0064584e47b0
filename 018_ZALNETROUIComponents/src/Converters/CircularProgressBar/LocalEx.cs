/*
 * Helpers for the progress-arc converters. ExtractDouble maps anything other than a finite boxed
 * double, including a boxed int, to NaN, and AnyNan checks for such values.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZALNETRO.UIComponents.Converters.CircularProgressBar
{
    internal static class LocalEx
    {
        public static double ExtractDouble(this object val)
        {
            var d = val as double? ?? double.NaN;
            return (!double.IsInfinity(d)) ? d : double.NaN;
        }

        public static bool AnyNan(this IEnumerable<double> vals)
        {
            return vals.Any(double.IsNaN);
        }
    }
}
