using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.MVVM.ViewModel;

namespace ZALNETRO.UIComponents.Controls
{
    /// <summary>
    /// Base of the product's windows. It also joins views to view models: when a view (a window or
    /// user control) loads, the view model it shows runs ExecuteOnLoad, unless the enclosing view
    /// shows the same view model; a window asks an IClosing view model before closing.
    /// </summary>
    public class WindowBase : System.Windows.Window
    {
        /// <summary>
        /// Content for a bottom bar; null by default, so nothing shows until a view sets it.
        /// </summary>
        public static readonly DependencyProperty ScanBottomBarContentProperty =
            DependencyProperty.Register(nameof(ScanBottomBarContent), typeof(object), typeof(WindowBase), new PropertyMetadata(null));

        public static readonly DependencyProperty ScanIsStoppingProperty =
            DependencyProperty.Register(nameof(ScanIsStopping), typeof(bool), typeof(WindowBase), new PropertyMetadata(false));

        /// <summary>
        /// Runs once, when WindowBase is first touched. It hooks Loaded for every Window and
        /// UserControl in the process, not only WindowBase, and views loaded before that are not
        /// hooked.
        /// </summary>
        static WindowBase()
        {
            EventManager.RegisterClassHandler(typeof(System.Windows.Window), LoadedEvent, new RoutedEventHandler(OnViewLoaded));
            EventManager.RegisterClassHandler(typeof(UserControl), LoadedEvent, new RoutedEventHandler(OnViewLoaded));
        }

        public WindowBase()
        {
            // The title-bar buttons go through these bindings, so a template only needs to issue
            // the system commands.
            CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, (s, e) => SystemCommands.CloseWindow(this)));
            CommandBindings.Add(new CommandBinding(SystemCommands.MinimizeWindowCommand, (s, e) => SystemCommands.MinimizeWindow(this)));
            // One command toggles, so the same button maximizes and restores.
            CommandBindings.Add(new CommandBinding(SystemCommands.MaximizeWindowCommand, (s, e) =>
            {
                if (WindowState == WindowState.Maximized) SystemCommands.RestoreWindow(this);
                else SystemCommands.MaximizeWindow(this);
            }));
        }

        public object ScanBottomBarContent
        {
            get { return GetValue(ScanBottomBarContentProperty); }
            set { SetValue(ScanBottomBarContentProperty, value); }
        }

        public bool ScanIsStopping
        {
            get { return (bool)GetValue(ScanIsStoppingProperty); }
            set { SetValue(ScanIsStoppingProperty, value); }
        }

        /// <summary>
        /// Loaded fires again each time a view is put back into the tree, and this runs each time.
        /// Being async void, an exception from OnViewLoaded reaches the dispatcher, not a caller.
        /// </summary>
        private static async void OnViewLoaded(object sender, RoutedEventArgs e)
        {
            var view = (FrameworkElement)sender;
            if (!(view.DataContext is CommonViewModel viewModel)) return;
            // Only the nearest enclosing UserControl or Window is compared. Its own parents are
            // never looked at, so a view model shared three levels up still loads twice.
            for (var parent = VisualTreeHelper.GetParent(view); parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                if (parent is UserControl || parent is System.Windows.Window)
                {
                    if (ReferenceEquals(((FrameworkElement)parent).DataContext, viewModel)) return;
                    break;
                }
            }
            await viewModel.OnViewLoaded();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Closing handlers run first. When one has already cancelled, the view model is not
            // asked.
            base.OnClosing(e);
            if (!e.Cancel && DataContext is IClosing closing && !closing.OnClosing()) e.Cancel = true;
        }
    }
}
