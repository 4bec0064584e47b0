using System.Windows.Controls;

namespace ZALNETRO.DeviceRecovery.View.Tabs
{
    /// <summary>Any tab with steps: its step list and its current step.</summary>
    public partial class TabWithStepsView : UserControl
    {
        public TabWithStepsView()
        {
            InitializeComponent();
        }
    }
}
