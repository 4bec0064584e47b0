using System.Windows.Controls;

namespace ZALNETRO.DeviceRecovery.View.Tabs.RecoverFromIos
{
    public partial class Step2View : UserControl
    {
        public Step2View()
        {
            // ViewLocator maps a Step2ViewModel in ViewModel.Tabs.RecoverFromIos here by name.
            InitializeComponent();
        }
    }
}
