using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace ZALNETRO.Utils
{
    public static class StringExtension
    {
        /// <summary>
        /// Plain text of an HTML fragment: line breaks for br and block ends, tags dropped, entities decoded.
        /// </summary>
        public static string ConvertHtmlToString(this string html)
        {
            if (string.IsNullOrEmpty(html)) return html;
            var text = Regex.Replace(html, @"<\s*br\s*/?\s*>|<\s*/\s*(p|div|li|h[1-6])\s*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<(script|style)[^>]*>.*?</\1\s*>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            return WebUtility.HtmlDecode(text).Trim();
        }

        public static string RemoveWhitespace(this string input) => new string(input.Where(c => !char.IsWhiteSpace(c)).ToArray());

        /// <summary>
        /// Replaces control and unprintable characters with the given one.
        /// </summary>
        public static string NormalizeChars(this string input, char replacement) =>
            new string(input.Select(c => char.IsControl(c) || c == '\uFFFD' ? replacement : c).ToArray());

        /// <summary>Start indexes of the non-overlapping occurrences of value, in order.</summary>
        public static List<int> AllIndexesOf(this string text, string value)
        {
            var indexes = new List<int>();
            for (var i = text.IndexOf(value, StringComparison.Ordinal); i >= 0; i = text.IndexOf(value, i + value.Length, StringComparison.Ordinal))
                indexes.Add(i);
            return indexes;
        }

        public static IEnumerable<IEnumerable<T>> BreakIntoChunks<T>(this IEnumerable<T> source, int chunkSize)
        {
            var list = source.ToList();
            for (var i = 0; i < list.Count; i += chunkSize)
            {
                yield return list.Skip(i).Take(chunkSize);
            }
        }
    }
}
