/*
 * Defines an attached Brush property, BrushIcon, that any element can carry for styles and
 * templates to read. It defaults to null and has no change callback, so setting it has no effect
 * by itself.
 */
using System.Windows;
using System.Windows.Media;

namespace ZALNETRO.UIComponents.Controls
{
    public class DrawingBrushIcon : DependencyObject
    {
        public static readonly DependencyProperty BrushIcon;

        public static Brush GetBrushIcon(DependencyObject obj)
        {
            return (Brush)obj.GetValue(BrushIcon);
        }

        public static void SetBrushIcon(DependencyObject obj, Brush value)
        {
            obj.SetValue(BrushIcon, value);
        }

        static DrawingBrushIcon()
        {
            var metadata = new FrameworkPropertyMetadata(null);

            BrushIcon = DependencyProperty.RegisterAttached(
                "BrushIcon", 
                typeof(Brush), 
                typeof(DrawingBrushIcon), 
                metadata
                );
        }
    }
}
