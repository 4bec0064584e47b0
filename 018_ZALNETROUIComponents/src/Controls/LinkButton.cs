/*
 * Defines a button that exposes a text and an underline flag as dependency properties for a theme
 * template to bind to.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALNETRO.UIComponents.Controls
{
    public class LinkButton : Button
    {
        public static readonly DependencyProperty TextProperty;

        public static readonly DependencyProperty IsUnderlinedProperty;

        static LinkButton()
        {
            TextProperty = DependencyProperty.Register("Text", typeof (string), typeof (LinkButton), new PropertyMetadata(default(string)));
            // IsUnderlined starts as true, so links are underlined unless a caller sets it to
            // false. Text starts as null.
            IsUnderlinedProperty = DependencyProperty.Register("IsUnderlined", typeof (bool), typeof (LinkButton), new PropertyMetadata(true));

            // Makes WPF look for a style keyed by LinkButton rather than Button's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof (LinkButton), new FrameworkPropertyMetadata(typeof (LinkButton)));
        }

        public string Text
        {
            get { return (string) GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public bool IsUnderlined
        {
            get { return (bool) GetValue(IsUnderlinedProperty); }
            set { SetValue(IsUnderlinedProperty, value); }
        }
    }
}
