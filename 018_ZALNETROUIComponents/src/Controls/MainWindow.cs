using System.Windows;

namespace ZALNETRO.UIComponents.Controls
{
    /// <summary>
    /// Main window with a top bar slot; the window header template depends on whether it is set.
    /// </summary>
    public class MainWindow : WindowBase
    {
        public static readonly DependencyProperty TopBarContentProperty =
            DependencyProperty.Register(nameof(TopBarContent), typeof(object), typeof(MainWindow), new PropertyMetadata(null));

        public object TopBarContent
        {
            get { return GetValue(TopBarContentProperty); }
            set { SetValue(TopBarContentProperty, value); }
        }
    }
}
