/*
 * A dialog window that exposes values for its style and its view model to bind: a data payload, a
 * nullable result, the previous step's title and command, an action command, a step number, and
 * three flags. The one piece of behaviour connects PopupWindowResult to DialogResult. This lets a
 * bound view model end the dialog by setting a value instead of calling the window. The static
 * constructor gives the window its own default style key.
 */
using System.Windows;
using System.Windows.Input;

namespace ZALNETRO.UIComponents.Controls
{
    public class DialogWindow : WindowBase
    {
        /// <summary>
        /// This is a payload of any type; the window itself never reads it.
        /// </summary>
        public static readonly DependencyProperty PopupWindowDataProperty =
            DependencyProperty.Register(nameof(PopupWindowData), typeof(object), typeof(DialogWindow), new PropertyMetadata(null));

        /// <summary>
        /// The change callback below forwards the first non-null result to DialogResult.
        /// </summary>
        public static readonly DependencyProperty PopupWindowResultProperty =
            DependencyProperty.Register(nameof(PopupWindowResult), typeof(bool?), typeof(DialogWindow),
                new FrameworkPropertyMetadata(null, OnPopupWindowResultChanged));

        /// <summary>
        /// The default is an empty string rather than null, so bindings to this title show nothing
        /// until a value is set.
        /// </summary>
        public static readonly DependencyProperty PrevTitleProperty =
            DependencyProperty.Register(nameof(PrevTitle), typeof (string), typeof (DialogWindow), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty PrevCommandProperty =
            DependencyProperty.Register(nameof(PrevCommand), typeof (ICommand), typeof (DialogWindow), new PropertyMetadata(null));

        public static readonly DependencyProperty KeepStepPageTitleHistoryProperty =
            DependencyProperty.Register(nameof(KeepStepPageTitleHistory), typeof (bool), typeof (DialogWindow), new PropertyMetadata(false));

        public static readonly DependencyProperty ActionCommandProperty =
            DependencyProperty.Register(nameof(ActionCommand), typeof (ICommand), typeof (DialogWindow), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// The step number starts at 0; nothing in this class limits its range.
        /// </summary>
        public static readonly DependencyProperty StepNumberProperty =
            DependencyProperty.Register(nameof(StepNumber), typeof(int), typeof(DialogWindow), new FrameworkPropertyMetadata(0));

        public static readonly DependencyProperty IsDialogWindowInstallerProperty =
            DependencyProperty.Register(nameof(IsDialogWindowInstaller), typeof(bool), typeof(DialogWindow), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty IsOperationRunningProperty =
            DependencyProperty.Register(nameof(IsOperationRunning), typeof(bool), typeof(DialogWindow), new PropertyMetadata(false));

        public object PopupWindowData
        {
            get { return (object)GetValue(PopupWindowDataProperty); }
            set { SetValue(PopupWindowDataProperty, value); }
        }

        public bool? PopupWindowResult
        {
            get { return (bool?)GetValue(PopupWindowResultProperty); }
            set { SetValue(PopupWindowResultProperty, value); }
        }

        private static void OnPopupWindowResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var target = (DialogWindow)d;
            var oldPopupWindowResult = (bool?)e.OldValue;
            // The new value is read back from the property instead of from e.NewValue; inside the
            // callback both hold the same value.
            var newPopupWindowResult = target.PopupWindowResult;
            target.OnPopupWindowResultChanged(oldPopupWindowResult, newPopupWindowResult);
        }

        /// <summary>
        /// The result is forwarded only once the window is initialized and loaded, and only for a
        /// non-null value. A change made earlier is dropped, not replayed on Load. If DialogResult
        /// is already set, later results are ignored. Setting DialogResult on a WPF window closes a
        /// window shown with ShowDialog, and throws InvalidOperationException if the window was not
        /// shown modally.
        /// </summary>
        protected virtual void OnPopupWindowResultChanged(bool? oldPopupWindowResult, bool? newPopupWindowResult)
        {
            if (IsInitialized && IsLoaded && newPopupWindowResult.HasValue)
            {
                if (!DialogResult.HasValue)
                {
                    DialogResult = newPopupWindowResult;
                }
            }
        }

        public string PrevTitle
        {
            get { return (string) GetValue(PrevTitleProperty); }
            set { SetValue(PrevTitleProperty, value); }
        }

        public ICommand PrevCommand
        {
            get { return (ICommand) GetValue(PrevCommandProperty); }
            set { SetValue(PrevCommandProperty, value); }
        }

        public bool KeepStepPageTitleHistory
        {
            get { return (bool) GetValue(KeepStepPageTitleHistoryProperty); }
            set { SetValue(KeepStepPageTitleHistoryProperty, value); }
        }

        public ICommand ActionCommand
        {
            get { return (ICommand)GetValue(ActionCommandProperty); }
            set { SetValue(ActionCommandProperty, value); }
        }

        public int StepNumber
        {
            get { return (int)GetValue(StepNumberProperty); }
            set { SetValue(StepNumberProperty, value); }
        }

        public bool IsDialogWindowInstaller
        {
            get { return (bool) GetValue(IsDialogWindowInstallerProperty); }
            set { SetValue(IsDialogWindowInstallerProperty, value); }
        }

        public bool IsOperationRunning
        {
            get { return (bool)GetValue(IsOperationRunningProperty); }
            set { SetValue(IsOperationRunningProperty, value); }
        }

        static DialogWindow()
        {
            // Points the window at the default style keyed by DialogWindow, so it does not reuse
            // WindowBase's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof (DialogWindow), new FrameworkPropertyMetadata(typeof (DialogWindow)));
        }
    }
}
