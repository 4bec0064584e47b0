/*
 * Provides a left-panel item control whose XAML can bind to two icon brushes, a title and a
 * selection flag, all held as dependency properties. Selection binds two-way by default. A change
 * callback stops a disabled control from becoming selected by resetting the flag to false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZALNETRO.UIComponents.UserControls
{
    public partial class LeftPanelItemControl : UserControl
    {
        /// <summary>
        /// Icon brush for the normal state; defaults to null.
        /// </summary>
        public static readonly DependencyProperty EnabledBrushIconProperty =
            DependencyProperty.Register("EnabledBrushIcon", typeof (Brush), typeof (LeftPanelItemControl),
                new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty HoveredBrushIconProperty =
            DependencyProperty.Register("HoveredBrushIcon", typeof (Brush), typeof (LeftPanelItemControl),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// These static accessors read and write the brush values on whatever DependencyObject is
        /// passed in, not only on this control.
        /// </summary>
        public static Brush GetEnabledBrushIcon(DependencyObject obj)
        {
            return (Brush)obj.GetValue(EnabledBrushIconProperty);
        }

        public static Brush GetHoveredBrushIcon(DependencyObject obj)
        {
            return (Brush)obj.GetValue(HoveredBrushIconProperty);
        }

        public static void SetEnabledBrushIcon(DependencyObject obj, Brush value)
        {
            obj.SetValue(EnabledBrushIconProperty, value);
        }

        public static void SetHoveredBrushIcon(DependencyObject obj, Brush value)
        {
            obj.SetValue(HoveredBrushIconProperty, value);
        }

        public static readonly DependencyProperty TitleProperty =
           DependencyProperty.Register("Title", typeof(string), typeof(LeftPanelItemControl),
               new FrameworkPropertyMetadata(null));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Defaults to false; bindings without an explicit Mode also write changes back to their
        /// source.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof (bool),
                typeof (LeftPanelItemControl), new FrameworkPropertyMetadata(false,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsSelectedChanged));

        public bool IsSelected
        {
            get { return (bool) GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (LeftPanelItemControl)d;
            // Only a disabled control switching to true is reverted; the reset re-enters this
            // callback with false, which falls through, so it ends after one pass.
            if (!control.IsEnabled && e.NewValue != null && (bool)e.NewValue)
            {
                control.IsSelected = false;
            }
        }

        public LeftPanelItemControl()
        {
            // Loads the XAML-defined content; named elements are usable only after this call.
            InitializeComponent();
        }
    }
}
