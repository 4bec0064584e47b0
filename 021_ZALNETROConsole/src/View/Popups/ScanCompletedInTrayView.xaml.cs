using ZALNETRO.UIComponents.Controls;

namespace ZALNETRO.Console.View.Popups
{
    public partial class ScanCompletedInTrayView : DialogWindow
    {
        /// <summary>
        /// Markup only; InitializeComponent loads the XAML defining this popup.
        /// </summary>
        public ScanCompletedInTrayView()
        {
            InitializeComponent();
        }
    }
}
