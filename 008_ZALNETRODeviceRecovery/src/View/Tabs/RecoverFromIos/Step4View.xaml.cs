using System.Windows.Controls;

namespace ZALNETRO.DeviceRecovery.View.Tabs.RecoverFromIos
{
    public partial class Step4View : UserControl
    {
        public Step4View()
        {
            // ViewLocator maps a Step4ViewModel in ViewModel.Tabs.RecoverFromIos here by name.
            InitializeComponent();
        }
    }
}
