/*
 * View model for a modal uninstall-confirmation popup; running its command records a true
 * DialogResult, which the explicit interface property below passes to MvvmDialogs as the dialog's
 * outcome.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System.ComponentModel;
using System.Windows.Input;

namespace ZALNETRO.ER01Installer.ViewModel.Popups
{
	public sealed partial class ConfirmUninstallPopupViewModel : CommonDialogViewModel, IModalDialogViewModel, INotifyPropertyChanged
	{
		#region Bindings

		private ICommand _closeWindowCommand;

		public ICommand CloseWindowCommand
		{
			get
			{
				// Created lazily once; later reads return the RelayCommand cached in
				// _closeWindowCommand.
				return _closeWindowCommand ?? (_closeWindowCommand = new RelayCommand(() =>
				{
					DialogResult = true;
				})); }
		}

		#endregion

		public ConfirmUninstallPopupViewModel(ILogger logger) : base(logger)
		{
		}
	}

	public sealed partial class ConfirmUninstallPopupViewModel
	{
		#region Explicit Properties

		bool? IModalDialogViewModel.DialogResult
		{
			get { return DialogResult; }
		}

		#endregion
	}
}
