using System.Windows.Controls;

namespace ZALNETRO.Console.View.Tabs
{
    public partial class CompatibilityTabView : UserControl
    {
        /// <summary>
        /// Markup only; InitializeComponent loads the XAML defining this tab.
        /// </summary>
        public CompatibilityTabView()
        {
            InitializeComponent();
        }
    }
}
