/*
 * Backs the modal popup about a previous installation being found; its command sets DialogResult
 * to true, and the explicit IModalDialogViewModel property in the second partial part passes that
 * result on to MvvmDialogs.
 */
using System.ComponentModel;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;

namespace ZALNETRO.ER01Installer.ViewModel.Popups
{
	public sealed partial class UninstallPreviousInstallationFoundPopupViewModel : CommonDialogViewModel, IModalDialogViewModel, INotifyPropertyChanged
	{
		#region Bindings

		private ICommand _closeWindowCommand;

		public ICommand CloseWindowCommand
		{
			get
			{
				// Created once on first access and reused on later reads.
				return _closeWindowCommand ?? (_closeWindowCommand = new RelayCommand(() =>
				{
					DialogResult = true;
				}));
			}
		}

		#endregion

		public UninstallPreviousInstallationFoundPopupViewModel(ILogger logger) : base(logger)
		{
		}
	}

	public sealed partial class UninstallPreviousInstallationFoundPopupViewModel
	{
		#region Explicit Properties

		bool? IModalDialogViewModel.DialogResult
		{
			get { return this.DialogResult; }
		}

		#endregion
	}
}
