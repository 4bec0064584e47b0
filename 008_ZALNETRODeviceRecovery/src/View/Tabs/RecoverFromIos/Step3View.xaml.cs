using System.Windows.Controls;

namespace ZALNETRO.DeviceRecovery.View.Tabs.RecoverFromIos
{
    public partial class Step3View : UserControl
    {
        public Step3View()
        {
            // ViewLocator maps a Step3ViewModel in ViewModel.Tabs.RecoverFromIos here by name.
            InitializeComponent();
        }
    }
}
