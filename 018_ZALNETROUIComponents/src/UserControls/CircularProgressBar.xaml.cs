/*
 * Code-behind for a circular progress indicator; all visuals come from XAML, loaded by
 * InitializeComponent in the constructor.
 */
using System.Windows.Controls;

namespace ZALNETRO.UIComponents.UserControls
{
    /// <summary>
    /// Логика взаимодействия для CircularProgressBar.xaml
    /// </summary>
    public partial class CircularProgressBar : UserControl
    {
        public CircularProgressBar()
        {
            InitializeComponent();
        }
    }
}
