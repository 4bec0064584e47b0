/*
 * Empty view model for the main window, relying on ViewModelBase behaviour.
 */
using GalaSoft.MvvmLight;
namespace ZALNETRO.DeviceRecovery.ViewModel
{
	public class MainViewModel : ViewModelBase
	{

	}
}
