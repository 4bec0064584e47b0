/*
 * Code-behind for a two-ring progress indicator that exposes one styling property, StrokeColor, as
 * a dependency property so XAML can bind to it or style it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZALNETRO.UIComponents.UserControls
{
    /// <summary>
    /// Логика взаимодействия для DoubleCircularProgressBar.xaml
    /// </summary>
    public partial class DoubleCircularProgressBar : UserControl
    {
        /// <summary>
        /// The default is one shared, opaque SolidColorBrush, used by every instance that has no
        /// local value.
        /// </summary>
        public static readonly DependencyProperty StrokeColorProperty =
           DependencyProperty.Register("StrokeColor", typeof(Brush), typeof(DoubleCircularProgressBar), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 188, 198, 210))));

        public Brush StrokeColor
        {
            get => (Brush)this.GetValue(StrokeColorProperty);
            set => SetValue(StrokeColorProperty, value);
        }

        public DoubleCircularProgressBar()
        {
            InitializeComponent();
        }
    }
}
