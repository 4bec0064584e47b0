/*
 * Indents a TreeViewItem's content with a left margin of its nesting depth times Width. Anything
 * that is not a TreeViewItem gets no margin.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ZALNETRO.UIComponents.Extensions;

namespace ZALNETRO.UIComponents.Converters
{
    // Converter examines the depth of the TreeViewItem via 
    // the GetNestingDepth extension method 
    public class TreeViewItemToMarginConverter : IValueConverter
    {
        /// <summary>
        /// Specifies a per-level indentation amount.
        /// </summary>
        public double Width { get; set; }

        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            var treeViewItem = value as TreeViewItem;

            if (treeViewItem == null)
                return new Thickness(0);

            // For example, Width 19 and a nesting depth of 2 give a left margin of 38.
            return new Thickness(Width * treeViewItem.GetNestingDepth(), 0, 0, 0);
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

}
