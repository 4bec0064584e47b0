/*
 * A WPF tooltip that draws a small pointer from its bubble toward the element it belongs to. When
 * the template is applied, it looks up the named parts and stores the placement target. Each time
 * the tooltip opens, or its content element changes size, RecalculateTip waits for the dispatcher.
 * It then measures the target and the bubble in screen units, shifts the bubble to centre it on
 * the target, and decides whether the pointer goes on the top edge, on the bottom edge, or
 * nowhere. Finally it sets the pointer's left margin and shows only that pointer.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace ZALNETRO.UIComponents.Controls
{
    /// <summary>
    /// The parts are read with "as" in OnApplyTemplate, so a template without one of these names
    /// leaves that field null.
    /// </summary>
    [TemplatePart(Name = "PART_TipUp", Type = typeof(Path))]
    [TemplatePart(Name = "PART_TipDown", Type = typeof(Path))]
    [TemplatePart(Name = "PART_TipLeft", Type = typeof(Path))]
    [TemplatePart(Name = "PART_TipRight", Type = typeof(Path))]
    [TemplatePart(Name = "PART_Content", Type = typeof(Border))]
    [TemplatePart(Name = "PART_TipRoot", Type = typeof(Border))]
    public class BaloonToolTip : ToolTip
    {
        /// <summary>
        /// These part fields are set in OnApplyTemplate and are read later by SetMargins,
        /// ChooseTick and RecalculateTip; in design mode they stay null.
        /// </summary>
        private Path _tipUp;
        private Path _tipDown;
        private Path _tipLeft;
        private Path _tipRight;
        private Border _content;
        private Border _root;

        /// <summary>
        /// Sizes are in device-independent units. CalculateTipLocation adds CornerRadius and
        /// TipHalfWidth, so the bubble and target must overlap horizontally by at least 14 for a
        /// pointer to be drawn.
        /// </summary>
        private const double CornerRadius = 4.0;
        private const double TipHalfWidth = 10.0;
        private const double TipHeight = 10.0;

        /// <summary>
        /// This is a snapshot of PlacementTarget taken in OnApplyTemplate; a PlacementTarget set
        /// after that is not seen here.
        /// </summary>
        private UIElement _target;

        private bool IsInDesign => DesignerProperties.GetIsInDesignMode(this);

        static BaloonToolTip()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BaloonToolTip), new FrameworkPropertyMetadata(typeof(BaloonToolTip)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Returning early skips the part lookup, so the designer never depends on the template
            // having these parts.
            if (IsInDesign)
            {
                return;
            }

            _tipUp = Template.FindName("PART_TipUp", this) as Path;
            _tipDown = Template.FindName("PART_TipDown", this) as Path;
            _tipLeft = Template.FindName("PART_TipLeft", this) as Path;
            _tipRight = Template.FindName("PART_TipRight", this) as Path;
            _content = Template.FindName("PART_Content", this) as Border;
            _root = Template.FindName("PART_TipRoot", this) as Border;

            _target = PlacementTarget;
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);

            // Only FrameworkElement content raises SizeChanged; other content, such as a plain
            // string, gets no resize tracking.
            FrameworkElement oldElement = oldContent as FrameworkElement;
            FrameworkElement newElement = newContent as FrameworkElement;

            if (oldElement != null)
            {
                // Detaching from the old content stops a replaced element from triggering
                // recalculation on a tooltip it no longer belongs to.
                oldElement.SizeChanged -= ChildOnSizeChanged;
            }

            if (newElement != null)
            {
                newElement.SizeChanged += ChildOnSizeChanged;
            }
        }

        private void ChildOnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            RecalculateTip();
        }

        protected override void OnOpened(RoutedEventArgs e)
        {
            base.OnOpened(e);

            RecalculateTip();
        }

        private void RecalculateTip()
        {
            // A target that is not a FrameworkElement throws InvalidCastException here, before any
            // work is queued.
            var target = (FrameworkElement)_target;

            // The offset is reset first, so the edge comparisons below measure the default
            // placement and not a shift left over from an earlier call.
            HorizontalOffset = 0;
            // Measuring is deferred to a later dispatcher pass so that the popup's layout and
            // screen position exist when the rectangles are read.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                new Action(() => {
                    var targetRect = MakeRect(target);
                    var rootRect = MakeRect(_root);

                    // When the bubble lines up with the target's left edge (within 1 unit), it is
                    // shifted by half the width difference. For example, a target 100 wide and a
                    // bubble 60 wide give 20, which moves the bubble right; a bubble 160 wide
                    // gives -30.
                    if (Math.Abs(targetRect.Left - rootRect.Left) < 1.0)
                    {
                        HorizontalOffset = (targetRect.Size.Width - rootRect.Size.Width) / 2.0;
                    }

                    // The right-aligned case uses the opposite sign. If both edges line up, the
                    // widths are equal and either branch yields 0.
                    if (Math.Abs(targetRect.Right - rootRect.Right) < 1.0)
                    {
                        HorizontalOffset = -(targetRect.Size.Width - rootRect.Size.Width) / 2.0;
                    }

                    // The rectangles are read again after the offset change, and the popup
                    // rectangle now comes from the content border rather than the root.
                    targetRect = MakeRect(target);
                    var popupRect = MakeRect(_content);

                    var tipLocation = CalculateTipLocation(targetRect, popupRect);

                    SetMargins(tipLocation, targetRect, popupRect);

                    ChooseTick(tipLocation);
                }));
        }

        /// <summary>
        /// The position is converted to device-independent units by TryGetPointToScreen and
        /// combined with the element's actual size, giving a rectangle in the same units as the
        /// constants.
        /// </summary>
        private static Rect MakeRect(FrameworkElement element)
        {
            var location = TryGetPointToScreen(element);

            return new Rect(location.X, location.Y, element.ActualWidth, element.ActualHeight);
        }

        private enum TipLocation
        {
            None,
            Top,
            Bottom,
            Left,
            Right
        }

        /// <summary>
        /// The result is None when the horizontal overlap is under 14. For example, a bubble whose
        /// Left is 200 and a target whose Right is 210 give 214 &gt; 210, so None. A bubble
        /// entirely above the target gives Bottom, and one entirely below gives Top. This method
        /// never returns Left or Right.
        /// </summary>
        private TipLocation CalculateTipLocation(Rect target, Rect popup)
        {
            if (popup.Left + TipHalfWidth + CornerRadius > target.Right ||
                popup.Right - TipHalfWidth - CornerRadius < target.Left)
            {
                return TipLocation.None;
            }

            if (popup.Bottom < target.Top)
            {
                return TipLocation.Bottom;
            }

            if (popup.Top > target.Bottom)
            {
                return TipLocation.Top;
            }

            return TipLocation.None;
        }

        /// <summary>
        /// The pointer is centred on the horizontal overlap of the bubble and the target. For
        /// example, a bubble spanning 100..300 and a target spanning 150..250 overlap over
        /// 150..250, giving a centre of 200. The margin is then 200 - 100 - 10 = 90, which puts the
        /// middle of the 20-wide pointer at x = 200.
        /// </summary>
        private void SetMargins(TipLocation tipLocation, Rect target, Rect popup)
        {
            var left = popup.Left < target.Left ? target.Left : popup.Left;
            var right = popup.Right < target.Right ? popup.Right : target.Right;

            var center = (left + right)/2.0;

            var xmargin = center - popup.Left - TipHalfWidth;

            var margin = new Thickness(xmargin, 0, 0, 0);

            // Only the top and bottom pointers are positioned; for None the margins keep their
            // previous values.
            switch (tipLocation)
            {
                case TipLocation.Top:
                    _tipUp.Margin = margin;
                break;
                case TipLocation.Bottom:
                    _tipDown.Margin = margin;
                break;
            }
        }

        /// <summary>
        /// At most one pointer path is visible after this call; an enum value outside the five
        /// cases throws.
        /// </summary>
        private void ChooseTick(TipLocation location)
        {
            switch (location)
            {
                case TipLocation.None:
                    _tipUp.Visibility = Visibility.Collapsed;
                    _tipDown.Visibility = Visibility.Collapsed;
                    _tipLeft.Visibility = Visibility.Collapsed;
                    _tipRight.Visibility = Visibility.Collapsed;
                break;
                case TipLocation.Top:
                    _tipUp.Visibility = Visibility.Visible;
                    _tipDown.Visibility = Visibility.Collapsed;
                    _tipLeft.Visibility = Visibility.Collapsed;
                    _tipRight.Visibility = Visibility.Collapsed;
                break;
                case TipLocation.Bottom:
                    _tipUp.Visibility = Visibility.Collapsed;
                    _tipDown.Visibility = Visibility.Visible;
                    _tipLeft.Visibility = Visibility.Collapsed;
                    _tipRight.Visibility = Visibility.Collapsed;
                break;
                case TipLocation.Left:
                    _tipUp.Visibility = Visibility.Collapsed;
                    _tipDown.Visibility = Visibility.Collapsed;
                    _tipLeft.Visibility = Visibility.Visible;
                    _tipRight.Visibility = Visibility.Collapsed;
                break;
                case TipLocation.Right:
                    _tipUp.Visibility = Visibility.Collapsed;
                    _tipDown.Visibility = Visibility.Collapsed;
                    _tipLeft.Visibility = Visibility.Collapsed;
                    _tipRight.Visibility = Visibility.Visible;
                break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(location), location, null);
            }
        }

        /// <summary>
        /// PointToScreen returns physical pixels, which are divided by the DPI scale. For example,
        /// at 144 DPI M11 is 1.5, so xscale is 144 and a screen X of 300 becomes 300 * 96 / 144 =
        /// 200.
        /// </summary>
        private static Point TryGetPointToScreen(Visual child)
        {
            Point p;

            try
            {
                p = child.PointToScreen(new Point(0, 0));

                var source = PresentationSource.FromVisual(child);

                var xscale = 96.0*source.CompositionTarget.TransformToDevice.M11;
                var yscale = 96.0*source.CompositionTarget.TransformToDevice.M22;

                p.X = (p.X*96.0)/xscale;
                p.Y = (p.Y*96.0)/yscale;
            }
            catch
            {
                p = new Point(0, 0);
            }

            return p;
        }
    }
}
