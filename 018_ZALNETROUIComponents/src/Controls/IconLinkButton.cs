/*
 * Defines a button that carries an icon geometry, an icon size and a text as dependency
 * properties, so a theme template can bind to them. The class draws nothing itself and adds no
 * behavior beyond the base Button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace ZALNETRO.UIComponents.Controls
{
    public class IconLinkButton : Button
    {
        public static readonly DependencyProperty IconGeometryProperty;

        public static readonly DependencyProperty IconSizeProperty;

        public static readonly DependencyProperty TextProperty;

        static IconLinkButton()
        {
            // The properties are registered in the static constructor, so the fields are set
            // before any instance exists. Geometry and text default to null, and the size defaults
            // to 0 by 0.
            IconGeometryProperty = DependencyProperty.Register("IconGeometry", typeof (Geometry), typeof (IconLinkButton), new PropertyMetadata(default(Geometry)));
            IconSizeProperty = DependencyProperty.Register("IconSize", typeof (Size), typeof (IconLinkButton), new PropertyMetadata(default (Size)));
            TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(IconLinkButton), new PropertyMetadata(default(string)));

            // Points default style lookup at this type, so the control needs a style keyed by
            // IconLinkButton in a theme dictionary to get its template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof (IconLinkButton), new FrameworkPropertyMetadata(typeof (IconLinkButton)));
        }

        public Geometry IconGeometry
        {
            get { return (Geometry) GetValue(IconGeometryProperty); }
            set { SetValue(IconGeometryProperty, value); }
        }

        public Size IconSize
        {
            get { return (Size) GetValue(IconSizeProperty); }
            set { SetValue(IconSizeProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
    }
}
