using System.Windows.Controls;

namespace ZALNETRO.DeviceRecovery.View.Tabs.RecoverFromIosBackup
{
    public partial class Step3View : UserControl
    {
        public Step3View()
        {
            // ViewLocator maps a Step3ViewModel in ViewModel.Tabs.RecoverFromIosBackup here by
            // name.
            InitializeComponent();
        }
    }
}
