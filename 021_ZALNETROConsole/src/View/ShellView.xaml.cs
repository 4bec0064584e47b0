using System;
using System.ComponentModel;
using System.Windows;
using ZALNETRO.Console.ViewModel;
using ZALNETRO.UIComponents.Controls;

namespace ZALNETRO.Console.View
{
    /// <summary>
    /// The Console's window. Closing it hides it to the tray (the app ends through the tray's Exit); the
    /// tray icon lives as long as the window.
    /// </summary>
    public partial class ShellView : WindowBase
    {
        private readonly NotifyIconView _notifyIcon;

        public ShellView(NotifyIconView notifyIcon)
        {
            _notifyIcon = notifyIcon;
            InitializeComponent();
            IsVisibleChanged += (s, e) => ((ShellViewModel)DataContext).IsShellVisible = IsVisible;
        }

        public void ActivateWindow()
        {
            Show();
            if (WindowState == WindowState.Minimized) WindowState = WindowState.Normal;
            Activate();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Application.Shutdown closes the window whatever Cancel says.
            e.Cancel = true;
            Hide();
        }

        protected override void OnClosed(EventArgs e)
        {
            _notifyIcon.Dispose();
            base.OnClosed(e);
        }
    }
}
