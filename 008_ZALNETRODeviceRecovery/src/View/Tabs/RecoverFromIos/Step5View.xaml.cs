using System.Windows.Controls;

namespace ZALNETRO.DeviceRecovery.View.Tabs.RecoverFromIos
{
    public partial class Step5View : UserControl
    {
        public Step5View()
        {
            // ViewLocator maps a Step5ViewModel in ViewModel.Tabs.RecoverFromIos here by name.
            InitializeComponent();
        }
    }
}
