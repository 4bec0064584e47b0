/*
 * Rewires hyperlinks inside a FlowDocumentScrollViewer so that clicking them runs a bound command,
 * with the link's target as the argument. Setting the attached HyperlinkCommand fires the change
 * callback, which walks the viewer's document recursively. It goes from paragraphs and list items
 * down to their inlines, and from spans down to nested inlines. Each Hyperlink found gets the
 * command and uses its NavigateUri as the parameter. The walk happens only when the property value
 * changes, so the Document must already be in place then; a document assigned later is not walked.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace ZALNETRO.Console.Utils
{
    internal static class FlowDocumentScrollViewerHelper
    {
        public static readonly DependencyProperty HyperlinkCommandProperty =
            DependencyProperty.RegisterAttached("HyperlinkCommand", typeof(ICommand),
            typeof(FlowDocumentScrollViewerHelper),
                new PropertyMetadata(null, HyperlinkPropertyChangedCallback));

        /// <summary>
        /// Throws for any other element type, so setting the attached property on the wrong control
        /// fails loudly instead of doing nothing.
        /// </summary>
        private static void HyperlinkPropertyChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var viewer = dependencyObject as FlowDocumentScrollViewer;
            if (viewer == null)
            {
                throw new InvalidOperationException("This property can only be used with FlowDocumentScrollViewer object");
            }

            FixHyperLinks(viewer);
        }

        private static void FixHyperLinks(FlowDocumentScrollViewer viewer)
        {
            if (viewer.Document == null)
            {
                return;
            }

            var document = viewer.Document;

            FixHyperLinks(viewer, document.Blocks);
        }

        /// <summary>
        /// Only Paragraph and List blocks are visited. Other block kinds, such as sections or
        /// tables, are skipped, so links inside them get no command.
        /// </summary>
        private static void FixHyperLinks(DependencyObject viewer, IEnumerable<Block> blocks)
        {
            foreach (var block in blocks)
            {
                var paragraph = block as Paragraph;
                if (paragraph != null)
                {
                    FixHyperLinks(viewer, paragraph.Inlines);
                    continue;
                }

                var list = block as List;
                if (list != null)
                {
                    foreach (var listItem in list.ListItems)
                    {
                        FixHyperLinks(viewer, listItem.Blocks);
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// Hyperlink derives from Span, so it is tested first; a hyperlink's own nested inlines are
        /// therefore not walked any further.
        /// </summary>
        private static void FixHyperLinks(DependencyObject viewer, IEnumerable<Inline> inlines)
        {
            foreach (var inline in inlines)
            {
                var hyperlink = inline as Hyperlink;
                if (hyperlink != null)
                {
                    // Reads the value back from the viewer, which at this point already holds the
                    // new value that raised the callback.
                    hyperlink.Command = GetHyperlinkCommand(viewer);
                    hyperlink.CommandParameter = hyperlink.NavigateUri;
                    continue;
                }

                var span = inline as Span;
                if (span != null)
                {
                    FixHyperLinks(viewer, span.Inlines);
                    continue;
                }
            }
        }

        public static void SetHyperlinkCommand(DependencyObject element, ICommand value)
        {
            element.SetValue(HyperlinkCommandProperty, value);
        }

        public static ICommand GetHyperlinkCommand(DependencyObject element)
        {
            return (ICommand)element.GetValue(HyperlinkCommandProperty);
        }
    }
}
