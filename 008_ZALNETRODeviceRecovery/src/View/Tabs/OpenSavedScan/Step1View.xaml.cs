using System.Windows.Controls;

namespace ZALNETRO.DeviceRecovery.View.Tabs.OpenSavedScan
{
    public partial class Step1View : UserControl
    {
        public Step1View()
        {
            // ViewLocator maps a Step1ViewModel in ViewModel.Tabs.OpenSavedScan here by name.
            InitializeComponent();
        }
    }
}
