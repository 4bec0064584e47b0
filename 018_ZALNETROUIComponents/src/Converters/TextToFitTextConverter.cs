/*
 * Shortens text to its first two lines. When a second line break exists, the text is cut there and
 * "..." is appended; otherwise the text is returned unchanged.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ZALNETRO.UIComponents.Converters
{

    [ValueConversion(typeof(string), typeof(string))]
    public class TextToFitTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            var text = (string) value;
            // Asking for the end index makes a CR LF pair count as one break, so the second search
            // starts after its LF. Example: for a, CR, LF, b, LF, c, this returns 2, the next
            // search returns 4, and Remove(4) leaves "a", CR, LF, "b" followed by "...".
            var firstNewLineEndingIndex = FindFirstNewLineEndingIndex(text, true);
            if (firstNewLineEndingIndex == -1)
            {
                return text; // just return it
            }

            // Searched without endIndex, so a second CR LF is cut at its CR and no line-ending
            // characters precede the ellipsis.
            var secondNewLineEndingIndex = FindFirstNewLineEndingIndex(text, false, firstNewLineEndingIndex + 1);
            return secondNewLineEndingIndex != -1
                       ?
                           (text.Remove(secondNewLineEndingIndex) + "...") 
                       : 
                            text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Finds the first new line char in the text.
        /// </summary>
        /// <param name="value">String  to search in</param>
        /// <param name="indexToStart">The  Index to search from.</param>
        /// <param name="endIndex">if set to <c>true</c> then return the end index of the new line for \r\n </param>
        private int FindFirstNewLineEndingIndex(string value, bool endIndex = false, int indexToStart = 0)
        {
            for (var i = indexToStart; i < value.Length; i++)
            {
                var currChar = value[i];
                switch (currChar)
                {
                    case '\n':
                        return i;
                    case '\r':
                        if (i + 1 < value.Length)
                        {
                            if (value[i + 1] != '\n')
                            {
                                return i;
                            }
                            return endIndex ? (i + 1) : i;
                        }

                        return i;

                }
            }

            return -1;
        }
    }


}
