using System.Windows.Controls;

namespace ZALNETRO.DeviceRecovery.View.Tabs
{
    /// <summary>The data types a step with checkboxes scans.</summary>
    public partial class StepWithCheckboxesView : UserControl
    {
        public StepWithCheckboxesView()
        {
            InitializeComponent();
        }
    }
}
