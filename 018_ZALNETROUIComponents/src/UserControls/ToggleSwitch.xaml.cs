/*
 * Drives a two-state switch. A click on either the dot or the background flips Toggled. The
 * Toggled change callback then fills the background with the on or off brush and moves the dot
 * with a negative margin. Toggled is stored as a nullable bool, so the callback ignores null and
 * redraws only on true or false. A switch that is disabled when it loads is forced off.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZALNETRO.UIComponents.UserControls
{
    /// <summary>
    /// Toggle Switch control
    /// </summary>
    public partial class ToggleSwitch : UserControl
    {
        /// <summary>
        /// A negative margin pushes the dot 45 units toward one edge. LeftSide is the off position
        /// and RightSide the on position.
        /// </summary>
        private Thickness LeftSide = new Thickness(-45, 0, 0, 0);
        private Thickness RightSide = new Thickness(0, 0, -45, 0);

        /// <summary>
        /// Initializes new instance of Toggle Switch
        /// </summary>
        public ToggleSwitch()
        {
            InitializeComponent();
            Loaded += ToggleSwitch_Loaded;
        }

        private void ToggleSwitch_Loaded(object sender, RoutedEventArgs e)
        {
            // The property starts at null, so writing false is a real change here. That change
            // fires the callback, which paints a disabled switch in the off colour.
            if (!this.IsEnabled)
            {
                Toggled = false;
            }
        }

        /// <summary>
        /// The property is registered as bool? with a null default, which reads as off.
        /// </summary>
        public bool Toggled
        {
            get { return (bool?)GetValue(ToggledProperty) ?? false; }
            set { SetValue(ToggledProperty, value); }
        }

        public Brush OnColorBrush
        {
            get { return (Brush)GetValue(SwitchedOnColorProperty); }
            set { SetValue(SwitchedOnColorProperty, value); }
        }

        public Brush OffColorBrush
        {
            get { return (Brush)GetValue(SwitchedOffColorProperty); }
            set { SetValue(SwitchedOffColorProperty, value); }
        }

        /// <summary>
        /// Each default brush is created once at registration, so every instance without its own
        /// brush shares that same default object.
        /// </summary>
        public static readonly DependencyProperty SwitchedOnColorProperty =
            DependencyProperty.Register("SwitchedOnColor", 
                typeof(Brush), 
                typeof(ToggleSwitch), 
                new PropertyMetadata(new SolidColorBrush(Color.FromRgb(5, 125, 72))));

        public static readonly DependencyProperty SwitchedOffColorProperty =
           DependencyProperty.Register("SwitchedOffColor", 
                typeof(Brush), 
                typeof(ToggleSwitch), 
                new PropertyMetadata(new SolidColorBrush(Color.FromRgb(160, 160, 160))));

        public static readonly DependencyProperty ToggledProperty =
            DependencyProperty.Register("Toggled", 
                typeof(bool?), 
                typeof(ToggleSwitch), 
                new PropertyMetadata(null, OnToggledPropertyChanged));

        /// <summary>
        /// Only changes to Toggled repaint Back and Dot. Setting OnColorBrush or OffColorBrush on
        /// its own shows nothing until Toggled next changes.
        /// </summary>
        private static void OnToggledPropertyChanged(DependencyObject inDO, DependencyPropertyChangedEventArgs inArgs)
        {
            if (inArgs.NewValue == null) return;

            var toggle = inDO as ToggleSwitch;
            bool state = false;
            // NewValue is a boxed bool, so its text is True or False and TryParse recovers it. For
            // example, true sets Back.Fill to OnColorBrush and Dot.Margin to RightSide.
            if (bool.TryParse(inArgs.NewValue.ToString(), out state))
            {
                if (state)
                {
                    toggle.Back.Fill = toggle.OnColorBrush;
                    toggle.Dot.Margin = toggle.RightSide;
                }
                else
                {
                    toggle.Back.Fill = toggle.OffColorBrush;
                    toggle.Dot.Margin = toggle.LeftSide;
                }
            }
        }
        private void Dot_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The getter reads null as false, so the first click on a fresh switch stores true and
            // turns it on.
            Toggled = !Toggled;
        }

        private void Back_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Does the same flip as a click on the dot, so the whole control responds to clicks.
            Toggled = !Toggled;
        }
    }
}
