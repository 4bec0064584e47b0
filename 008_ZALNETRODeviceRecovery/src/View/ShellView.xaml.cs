using ZALNETRO.UIComponents.Controls;

namespace ZALNETRO.DeviceRecovery.View
{
    public partial class ShellView : WindowBase
    {
        public ShellView()
        {
            // This code-behind only loads the window's XAML and adds no behaviour beyond
            // WindowBase.
            InitializeComponent();
        }
    }
}
