/*
 * Code-behind for a main menu entry that exposes its title, icon brushes, hover background,
 * command and icon size as dependency properties for its XAML to bind to. No property registers a
 * change callback, so the code-behind only holds these values and never reacts to them. Apart from
 * Title, each property is reached through a static Get/Set pair that works on any DependencyObject
 * passed in, not only on this control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ZALNETRO.UIComponents.UserControls
{
    /// <summary>
    /// Логика взаимодействия для MainMenuItemControl.xaml
    /// </summary>
    public partial class MainMenuItemControl : UserControl
    {
        /// <summary>
        /// Null by default; it is read and written only through GetEnabledBrushIcon and
        /// SetEnabledBrushIcon, because there is no instance property.
        /// </summary>
        public static readonly DependencyProperty EnabledBrushIconProperty =
            DependencyProperty.Register("EnabledBrushIcon", typeof(Brush), typeof(MainMenuItemControl), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty HoveredBrushIconProperty =
           DependencyProperty.Register("HoveredBrushIcon", typeof(Brush), typeof(MainMenuItemControl), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(MainMenuItemControl), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty HoverBackgroundColorProperty =
            DependencyProperty.Register("HoverBackgroundColor", typeof(Brush), typeof(MainMenuItemControl), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Holds an ICommand and is null by default; nothing in this class executes it.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(MainMenuItemControl), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Height and width both default to 42. The literal is written as 42d because Register
        /// rejects a default value whose type differs from the property type, double.
        /// </summary>
        public static readonly DependencyProperty IconHeightSizeProperty =
            DependencyProperty.Register("IconHeightSize", typeof(double), typeof(MainMenuItemControl), new FrameworkPropertyMetadata(42d));
 
        public static readonly DependencyProperty IconWidthSizeProperty =
            DependencyProperty.Register("IconWidthSize", typeof(double), typeof(MainMenuItemControl), new FrameworkPropertyMetadata(42d));

 
        /// <summary>
        /// Casts the stored value to Brush; on an object where it was never set, this returns the
        /// null default.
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

        /// <summary>
        /// Title is the only property here with an instance wrapper, so it can be set as a plain
        /// CLR property from code.
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public static Brush GetHoverBackgroundColor(DependencyObject obj)
        {
            return (Brush)obj.GetValue(HoverBackgroundColorProperty);
        }

        public static void SetHoverBackgroundColor(DependencyObject obj, Brush value)
        {
            obj.SetValue(HoverBackgroundColorProperty, value);
        }

        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Unboxes the stored double, which is 42 when no value was set on obj.
        /// </summary>
        public static double GetIconHeightSize(DependencyObject obj)
        {
            return (double)obj.GetValue(IconHeightSizeProperty);
        }

        public static void SetIconHeightSize(DependencyObject obj, double value)
        {
            obj.SetValue(IconHeightSizeProperty, value);
        }

        public static double GetIconWidthSize(DependencyObject obj)
        {
            return (double)obj.GetValue(IconWidthSizeProperty);
        }

        public static void SetIconWidthSize(DependencyObject obj, double value)
        {
            obj.SetValue(IconWidthSizeProperty, value);
        }

        public MainMenuItemControl()
        {
            InitializeComponent();
        }
    }
}
