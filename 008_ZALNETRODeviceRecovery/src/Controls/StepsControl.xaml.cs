using System.Windows.Controls;

namespace ZALNETRO.DeviceRecovery.Controls
{
    /// <summary>
    /// Interaction logic for StepsControl.xaml
    /// </summary>
    public partial class StepsControl : UserControl
    {
        /// <summary>
        /// Only loads its markup, a single ItemsControl named Container.
        /// </summary>
        public StepsControl()
        {
            InitializeComponent();
        }
    }
}
