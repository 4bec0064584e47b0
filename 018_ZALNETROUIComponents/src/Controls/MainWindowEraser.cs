/*
 * The main window shell for the erase flow. It exposes content slots for its template: a top bar,
 * a step bar, a bottom bar and a scan bottom bar. It also exposes flags for bar visibility,
 * content overlay and cancel/stop state, all as dependency properties. A plain list of window
 * commands is held alongside them. The static constructor assigns the window's own default style,
 * and UI automation is served by CustomWindowAutomationPeer.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using ZALNETRO.UIComponents.Controls.Window;

namespace ZALNETRO.UIComponents.Controls
{
    public class MainWindowEraser : WindowBase
    {
        /// <summary>
        /// This is a plain CLR list, not a dependency property. Adding or removing commands raises
        /// no change notification, so bindings see only the list present when they read it. Each
        /// window starts with its own empty list.
        /// </summary>
        public List<WindowCommand> WindowCommands { get; set; } = new List<WindowCommand>();

        /// <summary>
        /// The content slots default to null, which leaves the matching template area empty.
        /// </summary>
        public static readonly DependencyProperty StepBarContentProperty =
            DependencyProperty.Register("StepBarContent", typeof (object), typeof (MainWindowEraser), new PropertyMetadata(null));

        public static readonly DependencyProperty BottomBarContentProperty =
            DependencyProperty.Register("BottomBarContent", typeof (object), typeof (MainWindowEraser), new PropertyMetadata(null));

        /// <summary>
        /// The new modifier hides any WindowBase member of the same name. Code that holds a
        /// WindowBase reference reaches that member, which stores its value separately from this
        /// one.
        /// </summary>
        public new static readonly DependencyProperty ScanBottomBarContentProperty =
            DependencyProperty.Register("ScanBottomBarContent", typeof (object), typeof (MainWindowEraser), new PropertyMetadata(null));

        public static readonly DependencyProperty TopBarContentProperty =
            DependencyProperty.Register("TopBarContent", typeof (object), typeof (MainWindowEraser), new PropertyMetadata(null));

        /// <summary>
        /// All boolean flags here default to false, so the overlay, the bars and the cancel/stop
        /// states start off.
        /// </summary>
        public static readonly DependencyProperty CanMainContentOverlayProperty =
            DependencyProperty.Register("CanMainContentOverlay", typeof (bool), typeof (MainWindowEraser), new PropertyMetadata(false));

        public static readonly DependencyProperty IsBottomBarVisibleProperty =
            DependencyProperty.Register("IsBottomBarVisible", typeof (bool), typeof (MainWindowEraser), new PropertyMetadata(false));

        public static readonly DependencyProperty IsStepBarVisibleProperty =
            DependencyProperty.Register("IsStepBarVisible", typeof (bool), typeof (MainWindowEraser), new PropertyMetadata(false));

        public static readonly DependencyProperty EraseIsCancellingProperty =
            DependencyProperty.Register("EraseIsCancelling", typeof (bool), typeof (MainWindowEraser), new PropertyMetadata(false));

        public new static readonly DependencyProperty ScanIsStoppingProperty =
            DependencyProperty.Register("ScanIsStopping", typeof (bool), typeof (MainWindowEraser), new PropertyMetadata(false));

        public object StepBarContent
        {
            get { return GetValue(StepBarContentProperty); }
            set { SetValue(StepBarContentProperty, value); }
        }

        public object BottomBarContent
        {
            get { return GetValue(BottomBarContentProperty); }
            set { SetValue(BottomBarContentProperty, value); }
        }

        public new object ScanBottomBarContent
        {
            get { return GetValue(ScanBottomBarContentProperty); }
            set { SetValue(ScanBottomBarContentProperty, value); }
        }

        public object TopBarContent
        {
            get { return GetValue(TopBarContentProperty); }
            set { SetValue(TopBarContentProperty, value); }
        }

        public bool CanMainContentOverlay
        {
            get { return (bool)GetValue(CanMainContentOverlayProperty); }
            set { SetValue(CanMainContentOverlayProperty, value); }
        }

        public bool IsBottomBarVisible
        {
            get { return (bool)GetValue(IsBottomBarVisibleProperty); }
            set { SetValue(IsBottomBarVisibleProperty, value); }
        }

        public bool IsStepBarVisible
        {
            get { return (bool)GetValue(IsStepBarVisibleProperty); }
            set { SetValue(IsStepBarVisibleProperty, value); }
        }

        public bool EraseIsCancelling
        {
            get { return (bool)GetValue(EraseIsCancellingProperty); }
            set { SetValue(EraseIsCancellingProperty, value); }
        }

        public new bool ScanIsStopping
        {
            get { return (bool)GetValue(ScanIsStoppingProperty); }
            set { SetValue(ScanIsStoppingProperty, value); }
        }

        static MainWindowEraser()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MainWindowEraser), new FrameworkPropertyMetadata(typeof(MainWindowEraser)));
        }

        /// <summary>
        /// Automation clients get CustomWindowAutomationPeer instead of the standard window peer.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new CustomWindowAutomationPeer(this);
        }
    }
}
