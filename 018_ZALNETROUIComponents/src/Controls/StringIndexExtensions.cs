using System;
using System.Collections.Generic;

namespace ZALNETRO.UIComponents.Controls
{
    internal static class StringIndexExtensions
    {
        /// <summary>Start indexes of the non-overlapping occurrences of value, in order.</summary>
        public static List<int> AllIndexesOf(this string text, string value)
        {
            var indexes = new List<int>();
            for (var i = text.IndexOf(value, StringComparison.Ordinal); i >= 0; i = text.IndexOf(value, i + value.Length, StringComparison.Ordinal))
                indexes.Add(i);
            return indexes;
        }
    }
}
