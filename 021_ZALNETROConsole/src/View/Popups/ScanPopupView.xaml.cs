using ZALNETRO.UIComponents.Controls;

namespace ZALNETRO.Console.View.Popups
{
    public partial class ScanPopupView : DialogWindow
    {
        /// <summary>
        /// Markup only; InitializeComponent loads the XAML defining this popup.
        /// </summary>
        public ScanPopupView()
        {
            InitializeComponent();
        }
    }
}
