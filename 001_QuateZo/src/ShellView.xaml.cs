/*
 * Window whose data context is the shell view model; ActivateAndShowWindow brings it to the front.
 */
using ZALNETRO.UIComponents.Controls;
using QuateZo.ViewModel;
using System.Windows;

namespace QuateZo
{
	/// <summary>
	/// Interaction logic for ShellView.xaml
	/// </summary>
	public partial class ShellView : MainWindowInstaller
	{
		public ShellView()
		{
			InitializeComponent();
			DataContext = ViewModelLocator.Shell;
		}

		public void ActivateAndShowWindow()
		{
			Visibility = Visibility.Visible;
			Show();
			Activate();
			// Setting Topmost on and then off lifts the window above other windows without pinning
			// it there.
			Topmost = true;
			Topmost = false;
			Focus();
		}
	}
}
