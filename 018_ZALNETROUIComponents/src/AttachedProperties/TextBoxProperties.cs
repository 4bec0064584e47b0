/*
 * Defines attached properties for text inputs: a placeholder string, its horizontal alignment, an
 * icon template and a HasPassword flag. Setting Placeholder on a PasswordBox subscribes to its
 * PasswordChanged event, so that HasPassword follows whether the box holds any characters. This
 * matters because PasswordBox exposes no bindable password text.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALNETRO.UIComponents.AttachedProperties
{
    public sealed class TextBoxProperties
    {
        #region Statics

        /// <summary>
        /// Defaults to null. Its change callback runs on every value change, and that callback is
        /// what starts password tracking.
        /// </summary>
        public static readonly DependencyProperty PlaceholderProperty =
            DependencyProperty.RegisterAttached("Placeholder", typeof(string), typeof(TextBoxProperties), new PropertyMetadata(null, PlaceHolderChanged));

        public static void SetPlaceholder(DependencyObject element, string value)
        {
            element.SetValue(PlaceholderProperty, value);
        }

        public static string GetPlaceholder(DependencyObject element)
        {
            return (string) element.GetValue(PlaceholderProperty);
        }

        /// <summary>
        /// Defaults to Left when not set on an element.
        /// </summary>
        public static readonly DependencyProperty PlaceholderPropertyHorizontalAlignement =
            DependencyProperty.RegisterAttached("PlaceholderHorizontalAlignement", typeof(HorizontalAlignment), typeof(TextBoxProperties), new FrameworkPropertyMetadata(HorizontalAlignment.Left));

        public static void SetPlaceholderHorizontalAlignement(DependencyObject element, HorizontalAlignment value)
        {
            element.SetValue(PlaceholderPropertyHorizontalAlignement, value);
        }

        public static HorizontalAlignment GetPlaceholderHorizontalAlignement(DependencyObject element)
        {
            return (HorizontalAlignment)element.GetValue(PlaceholderPropertyHorizontalAlignement);
        }

        /// <summary>
        /// Elements other than PasswordBox are ignored. For a PasswordBox, a new handler is added
        /// each time Placeholder changes value.
        /// </summary>
        private static void PlaceHolderChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arguments)
        {
            var passwordBox = obj as PasswordBox;
            if (passwordBox == null)
            {
                return;
            }

            passwordBox.PasswordChanged += (sender, args) =>
            {
                var safeSender = (PasswordBox) sender;
                // Only the length of SecurePassword is read. For example, typing one character
                // gives Length 1 and sets HasPassword to true, and clearing the box sets it back
                // to false.
                safeSender.SetValue(HasPasswordProperty, safeSender.SecurePassword.Length > 0);
            };
        }

        #endregion

        #region HasPassword

        /// <summary>
        /// Stays false until the first PasswordChanged after a placeholder has been set.
        /// </summary>
        private static readonly DependencyProperty HasPasswordProperty =
         DependencyProperty.RegisterAttached("HasPassword", typeof(bool), typeof(TextBoxProperties), new FrameworkPropertyMetadata(false));

        public static void SetHasPassword(DependencyObject element, bool value)
        {
            element.SetValue(HasPasswordProperty, value);
        }

        public static bool GetHasPassword(DependencyObject element)
        {
            return (bool)element.GetValue(HasPasswordProperty);
        }

        #endregion

        #region Image

        /// <summary>
        /// Stores a ControlTemplate per element, null by default.
        /// </summary>
        public static readonly DependencyProperty TextBoxIconProperty =
            DependencyProperty.RegisterAttached("TextBoxIcon", typeof(ControlTemplate), typeof(TextBoxProperties), new PropertyMetadata(null));

        public static void SetTextBoxIcon(DependencyObject element, ControlTemplate value)
        {
            element.SetValue(TextBoxIconProperty, value);
        }

        public static ControlTemplate GetTextBoxIcon(DependencyObject element)
        {
            return (ControlTemplate)element.GetValue(TextBoxIconProperty);
        }
        #endregion
    }
}
