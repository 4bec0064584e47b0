/*
 * Code-behind for a resize control; it only runs InitializeComponent, which leaves the layout to
 * the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALNETRO.UIComponents.UserControls
{
    /// <summary>
    /// Логика взаимодействия для ResizeControl.xaml
    /// </summary>
    public partial class ResizeControl : UserControl
    {
        public ResizeControl()
        {
            InitializeComponent();
        }
    }
}
