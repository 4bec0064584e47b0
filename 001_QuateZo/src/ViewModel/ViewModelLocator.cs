using CommonServiceLocator;

namespace QuateZo.ViewModel
{
	/// <summary>
	/// The container must be set up (App.InitBasicApp) before a view reads Shell.
	/// </summary>
	public class ViewModelLocator
	{
		public static ShellViewModel Shell
		{
			get { return ServiceLocator.Current.GetInstance<ShellViewModel>(); }
		}
	}
}
