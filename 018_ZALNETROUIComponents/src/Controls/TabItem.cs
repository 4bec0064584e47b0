/*
 * A ListBoxItem subtype, separate from WPF's own TabItem, that uses its own default style.
 */
using System.Windows;

namespace ZALNETRO.UIComponents.Controls
{
    public class TabItem : System.Windows.Controls.ListBoxItem
    {
        static TabItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (TabItem), new FrameworkPropertyMetadata(typeof (TabItem)));
        }
    }
}
