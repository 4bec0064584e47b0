/*
 * Code-behind for an info icon whose tooltip content is redirected into a named BaloonToolTip
 * element defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALNETRO.UIComponents.UserControls
{
    /// <summary>
    /// Interaction logic for InfoIcon.xaml
    /// </summary>
    public partial class InfoIcon : UserControl
    {
        static InfoIcon()
        {
            // Overriding the ToolTip metadata for this type adds a change callback, so each new
            // ToolTip value is copied into BaloonToolTip.Content.
            ToolTipProperty.OverrideMetadata(typeof(InfoIcon), new FrameworkPropertyMetadata(
                (DependencyObject o, DependencyPropertyChangedEventArgs args) =>
                {
                    var icon = o as InfoIcon;
                    if (icon == null)
                    {
                        return;
                    }
                    icon.BaloonToolTip.Content = args.NewValue;
                }));
        }
        public InfoIcon()
        {
            InitializeComponent();
        }
    }
}
