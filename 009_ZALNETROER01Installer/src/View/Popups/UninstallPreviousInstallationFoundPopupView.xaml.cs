using ZALNETRO.UIComponents.Controls;

namespace ZALNETRO.ER01Installer.View.Popups
{
	public partial class UninstallPreviousInstallationFoundPopupView : DialogWindow
	{
		public UninstallPreviousInstallationFoundPopupView()
		{
			InitializeComponent();
		}
	}
}
