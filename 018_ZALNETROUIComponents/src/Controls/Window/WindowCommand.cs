using System.Windows.Controls;

namespace ZALNETRO.UIComponents.Controls.Window
{
    /// <summary>
    /// A command button a main window shows in its title bar.
    /// </summary>
    public class WindowCommand : Button
    {
    }
}
