/*
 * Declares three attached DrawingBrush properties, for enabled, disabled and hovered, that any
 * element can carry so that a button style can choose an icon for each state. Each property
 * defaults to null, and the static Get/Set pairs are what XAML uses for the "ButtonIcon.X"
 * attribute syntax. The class itself holds no state; all its members are static.
 */
using System.Windows;
using System.Windows.Media;

namespace ZALNETRO.UIComponents.Controls
{
    public class ButtonIcon : DependencyObject
    {
        /// <summary>
        /// The field names have no "Property" suffix; XAML still resolves the attached properties
        /// through the GetX/SetX methods below.
        /// </summary>
        public static readonly DependencyProperty EnabledBrushIcon = DependencyProperty.RegisterAttached("EnabledBrushIcon",
            typeof(DrawingBrush), typeof(ButtonIcon), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty DisabledBrushIcon = DependencyProperty.RegisterAttached("DisabledBrushIcon",
            typeof(DrawingBrush), typeof(ButtonIcon), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty HoveredBrushIcon = DependencyProperty.RegisterAttached("HoveredBrushIcon",
            typeof(DrawingBrush), typeof(ButtonIcon), new FrameworkPropertyMetadata(null));

        public static DrawingBrush GetEnabledBrushIcon(DependencyObject obj)
        {
            return ((DrawingBrush)obj.GetValue(EnabledBrushIcon));
        }

        public static DrawingBrush GetDisabledBrushIcon(DependencyObject obj)
        {
            return ((DrawingBrush)obj.GetValue(DisabledBrushIcon));
        }

        public static DrawingBrush GetHoveredBrushIcon(DependencyObject obj)
        {
            return ((DrawingBrush)obj.GetValue(HoveredBrushIcon));
        }

        public static void SetEnabledBrushIcon(DependencyObject obj, DrawingBrush value)
        {
            obj.SetValue(EnabledBrushIcon, value);
        }

        public static void SetDisabledBrushIcon(DependencyObject obj, DrawingBrush value)
        {
            obj.SetValue(DisabledBrushIcon, value);
        }

        public static void SetHoveredBrushIcon(DependencyObject obj, DrawingBrush value)
        {
            obj.SetValue(HoveredBrushIcon, value);
        }
    }
}
