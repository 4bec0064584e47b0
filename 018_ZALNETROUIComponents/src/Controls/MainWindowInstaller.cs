/*
 * The main window shell for the installer flow. It offers a single TopBarContent slot and a plain
 * list of window commands, and the static constructor assigns its own default style. UI automation
 * is served by CustomWindowAutomationPeer.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using ZALNETRO.UIComponents.Controls.Window;

namespace ZALNETRO.UIComponents.Controls
{
    public class MainWindowInstaller : WindowBase
    {
        /// <summary>
        /// This plain list raises no change notifications, and each window starts with its own
        /// empty list.
        /// </summary>
        public List<WindowCommand> WindowCommands { get; set; } = new List<WindowCommand>();

        public static readonly DependencyProperty TopBarContentProperty =
            DependencyProperty.Register("TopBarContent", typeof (object), typeof (MainWindowInstaller), new PropertyMetadata(null));

        static MainWindowInstaller()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (MainWindowInstaller), new FrameworkPropertyMetadata(typeof (MainWindowInstaller)));
        }

        public object TopBarContent
        {
            get { return GetValue(TopBarContentProperty); }
            set { SetValue(TopBarContentProperty, value); }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new CustomWindowAutomationPeer(this);
        }
    }
}
