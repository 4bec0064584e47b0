/*
 * Code-behind for a window title buttons control; its constructor only loads the layout declared
 * in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALNETRO.UIComponents.UserControls
{
    /// <summary>
    /// Логика взаимодействия для WindowTitleButtons.xaml
    /// </summary>
    public partial class WindowTitleButtons : UserControl

    {
        public WindowTitleButtons()
        {
            InitializeComponent();
        }
    }
}
