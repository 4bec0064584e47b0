/*
 * A Shape that draws whatever Geometry is set in IconGeometry, so an icon path can be styled with
 * the usual Fill, Stroke and Stretch properties.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ZALNETRO.UIComponents.Controls
{
    public class GeometryImage: Shape
    {
        public static readonly DependencyProperty IconGeometryProperty;

        static GeometryImage()
        {
            // Without a value the shape draws a 100 by 100 ellipse. Changes trigger only a redraw.
            IconGeometryProperty = DependencyProperty.Register(
                "IconGeometry",
                typeof(Geometry),
                typeof(GeometryImage),
                new FrameworkPropertyMetadata(new EllipseGeometry(new Rect(new Size(100, 100))),
                    FrameworkPropertyMetadataOptions.AffectsRender));
            // Stretch defaults to Uniform here, so the geometry is scaled to fit the control while
            // keeping its proportions. Changing Stretch remeasures and redraws.
            StretchProperty.OverrideMetadata(typeof(GeometryImage),
                            new FrameworkPropertyMetadata(Stretch.Uniform,
                            FrameworkPropertyMetadataOptions.AffectsMeasure |
                            FrameworkPropertyMetadataOptions.AffectsRender));
        }

        public Geometry IconGeometry
        {
            get { return (Geometry)GetValue(IconGeometryProperty); }
            set { SetValue(IconGeometryProperty, value); }
        }

        protected override Geometry DefiningGeometry
        {
            get { return IconGeometry; }
        }
    }
}
