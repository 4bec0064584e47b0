using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Input;
using ZALNETRO.Console.ViewModel;

namespace ZALNETRO.Console.View
{
    /// <summary>
    /// The tray icon (WinForms NotifyIcon): its menu runs NotifyIconViewModel's commands, a double click shows
    /// the window. The tray popups open from the view model's flags (ShellView).
    /// </summary>
    public sealed class NotifyIconView : IDisposable
    {
        private readonly NotifyIcon _icon;

        public NotifyIconView(NotifyIconViewModel viewModel)
        {
            var menu = new ContextMenuStrip();
            // The resource key stays in Tag so the text can be looked up again; commands run with
            // a null parameter.
            void Add(string key, ICommand command) => menu.Items.Add(new ToolStripMenuItem(key, null, (s, e) => command.Execute(null)) { Tag = key });
            Add("TrayShow", viewModel.ShowWindowCommand);
            Add("TrayScanIos", viewModel.ScanIosCommand);
            Add("TrayScanAndroid", viewModel.ScanAndroidCommand);
            Add("TrayScanWindowsPhone", viewModel.ScanWindowsCommand);
            Add("TrayScanSdCard", viewModel.ScanSdCardCommand);
            Add("TrayUpdateSoftware", viewModel.UpdateSoftwareCommand);
            Add("TrayUpdateDefinitions", viewModel.UpdateDefinitionsCommand);
            Add("ShellSettingsTab", viewModel.OpenSettingsCommand);
            Add("ShellActivate", viewModel.ActivateCommand);
            Add("TrayAbout", viewModel.AboutCommand);
            Add("TrayExit", viewModel.ExitApplicationCommand);
            // Texts follow the current language each time the menu opens.
            menu.Opening += (s, e) =>
            {
                foreach (ToolStripItem item in menu.Items) item.Text = Localized((string)item.Tag);
            };
            // SystemIcons.Application is the generic icon; the tooltip uses the same localized
            // lookup as the menu.
            _icon = new NotifyIcon { Icon = SystemIcons.Application, Text = Localized("ShellTitle"), ContextMenuStrip = menu, Visible = true };
            _icon.DoubleClick += (s, e) => viewModel.ShowWindowCommand.Execute(null);
        }

        /// <summary>
        /// Falls back to the key when the resource is missing or not a string, so an item shows its
        /// key rather than nothing.
        /// </summary>
        private static string Localized(string key) => System.Windows.Application.Current.TryFindResource(key) as string ?? key;

        public void Dispose()
        {
            // Hiding before disposing takes the icon off the tray at once instead of leaving a
            // dead icon until hovered.
            _icon.Visible = false;
            _icon.Dispose();
        }
    }
}
