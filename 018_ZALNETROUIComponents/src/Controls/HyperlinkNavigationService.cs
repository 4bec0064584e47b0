/*
 * Two attached-property helpers that rebuild a TextBlock's inlines from a marked-up string.
 * FormatStringWithBoldParts turns the text between the first and last "%bold%" markers into a
 * nested TextBlock. TextHyperlinkNavigationService turns the text between "%link%" markers into a
 * LinkButton. The rest of the string becomes plain runs. Each class also has a Style attached
 * property that is read when the text is built and pushed onto already-built children when it
 * changes, so the two properties can be set in either order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ZALNETRO.Utils;

namespace ZALNETRO.UIComponents.Controls
{
    public static class FormatStringWithBoldParts
    {
        /// <summary>
        /// Setting Text on a TextBlock clears and rebuilds its Inlines; on any other element the
        /// value is stored but ignored.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.RegisterAttached("Text", typeof(string), typeof(FormatStringWithBoldParts),
                                                new PropertyMetadata(null, OnTextChanged));
        public static string GetText(DependencyObject d)
        {
            return d.GetValue(TextProperty) as string;
        }

        public static void SetText(DependencyObject d, string value)
        {
            d.SetValue(TextProperty, value);
        }

        public static readonly DependencyProperty LinkTextStyleProperty =
            DependencyProperty.RegisterAttached("Style", typeof(Style), typeof(FormatStringWithBoldParts),
                                                new PropertyMetadata(null, OnStyleChanged));

        public static Style GetStyle(DependencyObject d)
        {
            return d.GetValue(LinkTextStyleProperty) as Style;
        }

        public static void SetStyle(DependencyObject d, Style value)
        {
            d.SetValue(LinkTextStyleProperty, value);
        }

        /// <summary>
        /// Restyles only children whose exact type is TextBlock and that sit in an
        /// InlineUIContainer. A type derived from TextBlock is skipped.
        /// </summary>
        private static void OnStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBlock = d as TextBlock;
            if (textBlock == null)
            {
                return;
            }

            foreach (var inline in textBlock.Inlines)
            {
                var inlineUIElement = (inline as InlineUIContainer)?.Child;

                if (inlineUIElement != null && inlineUIElement.GetType() == typeof(TextBlock))
                {
                    var itemReference = inlineUIElement as TextBlock;
                    
                    if (itemReference != null)
                    {
                        itemReference.Style = e.NewValue as Style;
                    }
                }

            }
        }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Identical old and new strings leave the inlines untouched. A change from or to null
            // always rebuilds.
            if ((e.NewValue != null && e.OldValue != null) && e.NewValue.ToString() == e.OldValue.ToString())
                return;

            var textBlock = d as TextBlock;
            if (textBlock == null)
            {
                return;
            }

            // Cleared before the empty check, so null or empty text leaves the TextBlock with no
            // inlines.
            textBlock.Inlines.Clear();
            var value = (string)e.NewValue;
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            int lastIndexProcessed = 0;
            string mathingText = "%bold%";

            // Only the first and last entries of this list are used, as the outer bounds of the
            // bold part.
            List<int> boldPartsIndexList = value.AllIndexesOf(mathingText);

            // Markup is applied only for an even count of at least two markers. With zero or an
            // odd count, the whole string, markers included, becomes a single run. With four
            // markers only the outermost pair counts, and the inner markers stay in the bold text.
            if (boldPartsIndexList.Count > 1 && boldPartsIndexList.Count % 2 == 0)
            {
                int firstOccurenceIndex = boldPartsIndexList.First();
                int lastOccurenceIndex = boldPartsIndexList.Last();
                
                if (firstOccurenceIndex != lastIndexProcessed)
                {
                    var start = value.Substring(lastIndexProcessed, firstOccurenceIndex - lastIndexProcessed);
                    textBlock.Inlines.Add(new Run(start));
                }

                // Worked example: for "Hi %bold%you%bold%!" the markers sit at 3 and 12. The
                // leading run is "Hi ", the bold text is Substring(9, 3) = "you",
                // lastIndexProcessed becomes 18 and the trailing run is "!".
                string boldPart = value.Substring(firstOccurenceIndex + mathingText.Length, lastOccurenceIndex - (firstOccurenceIndex + mathingText.Length));
                // The bold part is a nested TextBlock so the attached Style can set its look.
                // OnStyleChanged finds it again through this container.
                var boldItem = new InlineUIContainer
                {
                    Child = new TextBlock
                    {
                        Style = GetStyle(textBlock),
                        Text = boldPart                        
                    }                    
                };
                textBlock.Inlines.Add(boldItem);

                lastIndexProcessed = lastOccurenceIndex + mathingText.Length;
            }

            // Also covers the no-markup case, where lastIndexProcessed is still 0 and the whole
            // text is added.
            if (lastIndexProcessed < value.Length)
            {
                textBlock.Inlines.Add(new Run(value.Substring(lastIndexProcessed)));
            }
        }
    }

    /// <summary>
    /// Same parsing as FormatStringWithBoldParts, but with "%link%" markers, and the marked text
    /// becomes a LinkButton instead of a nested TextBlock.
    /// </summary>
    public static class TextHyperlinkNavigationService
    {
        public static readonly DependencyProperty TextProperty =
                 DependencyProperty.RegisterAttached("Text", typeof(string), typeof(TextHyperlinkNavigationService),
                                                     new PropertyMetadata(null, OnTextChanged));
        public static string GetText(DependencyObject d)
        {
            return d.GetValue(TextProperty) as string;
        }

        public static void SetText(DependencyObject d, string value)
        {
            d.SetValue(TextProperty, value);
        }

        public static readonly DependencyProperty LinkTextStyleProperty =
            DependencyProperty.RegisterAttached("Style", typeof(Style), typeof(TextHyperlinkNavigationService),
                                                new PropertyMetadata(null, OnStyleChanged));

        public static Style GetStyle(DependencyObject d)
        {
            return d.GetValue(LinkTextStyleProperty) as Style;
        }

        public static void SetStyle(DependencyObject d, Style value)
        {
            d.SetValue(LinkTextStyleProperty, value);
        }

        private static void OnStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBlock = d as TextBlock;
            if (textBlock == null)
            {
                return;
            }

            foreach (var inline in textBlock.Inlines)
            {
                var inlineUIElement = (inline as InlineUIContainer)?.Child;

                // Adding a UIElement to Inlines wraps it in an InlineUIContainer, which is why the
                // link is looked up as a container child here.
                if (inlineUIElement != null && inlineUIElement.GetType() == typeof(LinkButton))
                {
                    var linkButton = inlineUIElement as LinkButton;
                    if (linkButton != null)
                    {
                        linkButton.Style = e.NewValue as Style;
                    }
                }

            }
        }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((e.NewValue != null && e.OldValue != null) && e.NewValue.ToString() == e.OldValue.ToString())
                return;

            var textBlock = d as TextBlock;
            if (textBlock == null)
            {
                return;
            }

            
            textBlock.Inlines.Clear();
            var value = (string)e.NewValue;
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            int lastIndexProcessed = 0;
            string mathingText = "%link%";

            List<int> linkPartsIndexList = value.AllIndexesOf(mathingText);

            // As with the bold markers, only an even count of two or more is parsed, and only the
            // outermost pair bounds the link text.
            if (linkPartsIndexList.Count > 1 && linkPartsIndexList.Count % 2 == 0)
            {
                int firstOccurenceIndex = linkPartsIndexList.First();
                int lastOccurenceIndex = linkPartsIndexList.Last();
                
                if (firstOccurenceIndex != lastIndexProcessed)
                {
                    var start = value.Substring(lastIndexProcessed, firstOccurenceIndex - lastIndexProcessed);
                    textBlock.Inlines.Add(new Run(start));
                }

                string linkName = value.Substring(firstOccurenceIndex + mathingText.Length, lastOccurenceIndex - (firstOccurenceIndex + mathingText.Length));
                var link = new LinkButton
                {
                    Style = GetStyle(textBlock),
                    Text = linkName                    
                };
                // The LinkButton gets the style current at build time; later Style changes reach
                // it through OnStyleChanged.
                textBlock.Inlines.Add(link);

                lastIndexProcessed = lastOccurenceIndex + mathingText.Length;
            }

            if (lastIndexProcessed < value.Length)
            {
                textBlock.Inlines.Add(new Run(value.Substring(lastIndexProcessed)));
            }
           
        }
    }
}
