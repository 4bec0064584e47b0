using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ZALNETRO.Utils;

/// <summary>
/// Usage example :
///  < TextBlock services:EmailNavigationService.Text="Contact support on ?email?support@mail.example?email? for questions" />
/// Can be used to link emails in an error dialog
/// </summary>
namespace ZALNETRO.UIComponents.Controls
{
    /// <summary>
    /// The EmailNavigationService.
    /// </summary>
    public static class EmailNavigationService
    {
        /// <summary>
        /// The text property.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
                DependencyProperty.RegisterAttached("Text", typeof(string), typeof(EmailNavigationService),
                new PropertyMetadata(null, OnTextChanged));

        /// <summary>
        /// Returns the string of the TextBlock.
        /// </summary>        
        public static string GetText(DependencyObject d)
        {
            return d.GetValue(TextProperty) as string;
        }

        /// <summary>
        /// Updates the string of the TextBlock.
        /// </summary>        
        public static void SetText(DependencyObject d, string value)
        {
            d.SetValue(TextProperty, value);
        }

        /// <summary>
        /// Updates the content of the TextBlock and adds hyperlinks to all email found in the string.
        /// </summary>
        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBlock = d as TextBlock;
            if (textBlock == null)
            {
                return;
            }

            // Old inlines are always removed first, so a null or empty value leaves the TextBlock
            // blank.
            textBlock.Inlines.Clear();

            string text = e.NewValue as string;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // Position in text up to which inlines have already been written; FormatEmail moves it
            // past the closing tag.
            int index = 0;

            string emailTag = "?email?";

            // gets all indexes of all emails
            var emailIndexes = text.AllIndexesOf(emailTag);

            // check if we found the beginning and the end of a single e-mail
            if (emailIndexes.Count > 1 && emailIndexes.Count % 2 == 0)
            {
                // Only the first and last tag positions are used, so with four tags everything
                // between the outer two, inner tags included, becomes one link. With an odd count
                // or a single tag, the whole text is written as plain text, tags included.
                FormatEmail(textBlock, text, ref index, emailTag, emailIndexes);
            }
            

            // write the rest of the string.
            if (index < text.Length)
            {
                textBlock.Inlines.Add(new Run(text.Substring(index)));
            }
        }

        /// <summary>
        /// Opens an email client popup to send an e-mail
        /// </summary>
        private static void OnUrlClick(object sender, RoutedEventArgs e)
        {
            var link = (Hyperlink)sender;
            var url = link.NavigateUri;
            try
            {
                // Any failure to start the mail program is ignored so that a click never throws.
                Process.Start(url.ToString());
            }
            catch { }
        }

        private static void FormatEmail(TextBlock textBlock, string text, ref int index, string emailTag, System.Collections.Generic.List<int> emailIndexes)
        {
            var first = emailIndexes.First();
            var last = emailIndexes.Last();
            if (first != index)
            {
                // write text before the email tag
                var textToWrite = text.Substring(index, first - index);
                textBlock.Inlines.Add(new Run(textToWrite));
            }

            // write text between email tags
            var email = text.Substring(first + emailTag.Length, last - (first + emailTag.Length));

            var hyperlink = new Hyperlink(new Run(email))
            {
                NavigateUri = new Uri(string.Format("mailto:{0}?subject=&body=", email)),
            };

            // The handler opens the link itself with Process.Start.
            hyperlink.Click += OnUrlClick;
            textBlock.Inlines.Add(hyperlink);

            // update index
            index = last + emailTag.Length;
        }
    }
}
