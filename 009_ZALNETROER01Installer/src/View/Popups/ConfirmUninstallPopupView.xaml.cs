using ZALNETRO.UIComponents.Controls;

namespace ZALNETRO.ER01Installer.View.Popups
{
	public partial class ConfirmUninstallPopupView : DialogWindow
	{
		/// <summary>
		/// InitializeComponent builds the dialog from its XAML; nothing else happens here.
		/// </summary>
		public ConfirmUninstallPopupView()
		{
			InitializeComponent();
		}
	}
}
