using System.Windows.Controls;

namespace ZALNETRO.Console.View.Tabs
{
    public partial class HomeTabView : UserControl
    {
        /// <summary>
        /// Markup only; InitializeComponent loads the XAML defining this tab.
        /// </summary>
        public HomeTabView()
        {
            InitializeComponent();
        }
    }
}
