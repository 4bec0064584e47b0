using System.Configuration;
using GalaSoft.MvvmLight;

namespace QuateZo.ViewModel.InstallerUserJourney
{
	/// <summary>
	/// What the install journey installs where, and how far it got.
	/// </summary>
	public class InstallationViewModel : ViewModelBase
	{
		public enum InstallationStepEnum
		{
			WaitingForUserToStartInstallation,
			CopyingFiles,
			CreatingShortcut,
			RegisteringUninstaller,
			InstallerProcessComplete
		}

		private string _installationPath;
		public string InstallationPath
		{
			get { return _installationPath; }
			set { Set(() => InstallationPath, ref _installationPath, value); }
		}

		private InstallationStepEnum _installationStep;
		public InstallationStepEnum InstallationStep
		{
			get { return _installationStep; }
			set { Set(() => InstallationStep, ref _installationStep, value); }
		}

		/// <summary>"Recovery" or "Eraser" (appSettings ProjectName).</summary>
		public string ProjectName => ConfigurationManager.AppSettings["ProjectName"];
	}
}
