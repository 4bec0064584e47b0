/*
 * Draws a chat bubble whose body rectangle, tail and inner margins are mirrored for incoming
 * versus outgoing messages, and which shows either an image or text content depending on the
 * message type. Layout is computed in code from ActualWidth and ActualHeight. RecalculateMainRect
 * sizes the body geometry, RecalculateTip places the tail, and RecalculateImage switches between
 * the Image and AdditionalContent elements. All three run when the template is applied and on
 * every size change; a direction change reruns the first two, and a type change reruns the third.
 * Content placed in XAML goes to BubbleContent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using ED.Shared.Controls;

namespace ZALNETRO.DeviceRecovery.Controls
{
    /// <summary>
    /// Interaction logic for WhatsappMessageBubble.xaml
    /// </summary>
    [ContentProperty("BubbleContent")]
    public partial class WhatsappMessageBubble : UserControl
    {
        public WhatsappMessageBubble()
        {
            InitializeComponent();
        }

        #region Dependency Properties

        /// <summary>
        /// Changing direction also requests a new measure, arrange and render pass, which reaches
        /// OnRenderSizeChanged only when the resulting size differs.
        /// </summary>
        public static readonly DependencyProperty MessageDirectionProperty =
            DependencyProperty.Register("MessageDirection", typeof(MessageDirection), typeof(WhatsappMessageBubble),
                new FrameworkPropertyMetadata(MessageDirection.Incoming,
                    FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender,
                    OnMessageDirectionChanged));

        public static readonly DependencyProperty MessageTypeProperty =
            DependencyProperty.Register("MessageType", typeof(MessageType), typeof(WhatsappMessageBubble),
                new FrameworkPropertyMetadata(MessageType.Text,
                    FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender,
                    OnMessageTypeChanged));

        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(WhatsappMessageBubble),
                new PropertyMetadata(null));

        public static readonly DependencyProperty BubbleBackgroundProperty =
            DependencyProperty.Register("BubbleBackground", typeof(Brush), typeof(WhatsappMessageBubble),
                new PropertyMetadata(Brushes.DarkCyan));

        public static readonly DependencyProperty BubbleContentProperty =
            DependencyProperty.Register("BubbleContent", typeof(object), typeof(WhatsappMessageBubble),
                new PropertyMetadata(null));

        private static void OnMessageDirectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var bubble = (WhatsappMessageBubble)d;
            RecalculateMainRect(bubble);
            RecalculateTip(bubble);
        }

        private static void OnMessageTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var bubble = (WhatsappMessageBubble)d;
            RecalculateImage(bubble);
        }

        public MessageType MessageType
        {
            get { return (MessageType)GetValue(MessageTypeProperty); }
            set { SetValue(MessageTypeProperty, value); }
        }

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        /// <summary>
        /// A TransformGroup applies its children in order, so the tail is scaled before it is
        /// moved. Incoming: a scale of -1 mirrors the tail, and a shift of 7 puts its origin on the
        /// left edge of the body rectangle. Outgoing: no mirror, and a shift to ActualWidth - 7,
        /// e.g. 193 for a 200-wide bubble, which is the right edge of the body. The tail sits 8
        /// units down either way.
        /// </summary>
        private static void RecalculateTip(WhatsappMessageBubble bubble)
        {
            var tipVerticalPosition = 8;
            var tipHorizontalOffsetForMirror = bubble.MessageDirection == MessageDirection.Incoming ? 7 : bubble.ActualWidth - 7;
            var mirrorSign = bubble.MessageDirection == MessageDirection.Incoming ? -1 : 1;

            var transformGroup = new TransformGroup();
            transformGroup.Children.Add(new ScaleTransform { ScaleX = mirrorSign });
            transformGroup.Children.Add(new TranslateTransform { X = tipHorizontalOffsetForMirror, Y = tipVerticalPosition });

            bubble.Tip.Transform = transformGroup;
        }

        /// <summary>
        /// The body leaves a 7-unit strip for the tail: for a 200-wide bubble the rectangle spans x
        /// 7 to 200 when incoming and x 0 to 193 when outgoing. Max clamps the width to 0 before
        /// layout, when ActualWidth is still 0 and 0 - 7 would be negative, which Rect rejects with
        /// an exception.
        /// </summary>
        private static void RecalculateMainRect(WhatsappMessageBubble bubble)
        {
            var baseX = bubble.MessageDirection == MessageDirection.Incoming ? 7 : 0;
            var baseWidth = Math.Max(0, bubble.ActualWidth - 7);
            var rect = new Rect(baseX, 0, baseWidth, bubble.ActualHeight);
            bubble.MainRectGeometry.Rect = rect;
            // Text content gets 25 on the tail side and 7 on the other, so it clears the tail.
            bubble.AdditionalContent.Margin = bubble.MessageDirection == MessageDirection.Incoming
                ? new Thickness(25, 8, 7, 8) : new Thickness(7, 8, 25, 8);
        }

        /// <summary>
        /// Shows exactly one of Image and AdditionalContent: Text shows the content and collapses
        /// the image, and every other type does the reverse. The image margin depends on direction,
        /// but a direction change alone does not call this method. The margin updates on the next
        /// type change, template application or size change.
        /// </summary>
        private static void RecalculateImage(WhatsappMessageBubble bubble)
        {
            bubble.Image.Visibility = bubble.MessageType == MessageType.Text ? Visibility.Collapsed : Visibility.Visible;
            bubble.AdditionalContent.Visibility = bubble.MessageType == MessageType.Text ? Visibility.Visible : Visibility.Collapsed;
            var margin = bubble.MessageDirection == MessageDirection.Incoming ?
                new Thickness(10, 3, 3, 3) : new Thickness(3, 3, 10, 3);
            bubble.Image.Margin = margin;
        }

        public MessageDirection MessageDirection
        {
            get { return (MessageDirection)GetValue(MessageDirectionProperty); }
            set { SetValue(MessageDirectionProperty, value); }
        }

        public Brush BubbleBackground
        {
            get { return (Brush)GetValue(BubbleBackgroundProperty); }
            set { SetValue(BubbleBackgroundProperty, value); }
        }

        public object BubbleContent
        {
            get { return GetValue(BubbleContentProperty); }
            set { SetValue(BubbleContentProperty, value); }
        }

        #endregion

        /// <summary>
        /// Runs all three steps once the template is in place. Before the first layout ActualWidth
        /// and ActualHeight are 0, so the body rectangle starts empty until OnRenderSizeChanged
        /// runs.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            RecalculateMainRect(this);
            RecalculateTip(this);
            RecalculateImage(this);
        }

        /// <summary>
        /// Body and tail positions come from ActualWidth and ActualHeight, so each resize
        /// recomputes them.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            RecalculateMainRect(this);
            RecalculateTip(this);
            RecalculateImage(this);
        }
    }
}
