using System.Windows.Controls;

namespace ZALNETRO.DeviceRecovery.View.Tabs.RecoverFromIosBackup
{
    public partial class Step2View : UserControl
    {
        public Step2View()
        {
            // ViewLocator maps a Step2ViewModel in ViewModel.Tabs.RecoverFromIosBackup here by
            // name.
            InitializeComponent();
        }
    }
}
