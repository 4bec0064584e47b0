/*
 * Drives the modal popup shown for a running instance of the software: its command marks the
 * dialog result as true, and the explicit IModalDialogViewModel member exposes that result so the
 * caller of the MvvmDialogs dialog service receives it.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System.ComponentModel;

namespace ZALNETRO.ER01Installer.ViewModel.Popups
{
	public sealed partial class SoftwareRunningInstancePopupViewModel : CommonDialogViewModel, IModalDialogViewModel, INotifyPropertyChanged
	{
		#region Bindings

		private System.Windows.Input.ICommand _closeWindowCommand;

		public System.Windows.Input.ICommand CloseWindowCommand
		{
			get
			{
				// Created on the first read and stored, so later reads and bindings reuse the same
				// command.
				return _closeWindowCommand ?? (_closeWindowCommand = new RelayCommand(() =>
				{
					DialogResult = true;
				}
				));
			}
		}
		
		#endregion

		public SoftwareRunningInstancePopupViewModel(ILogger logger) : base(logger)
		{
		}
	}

	public sealed partial class SoftwareRunningInstancePopupViewModel
	{
		#region Explicit Properties

		bool? IModalDialogViewModel.DialogResult
		{
			get { return this.DialogResult; }
		}

		#endregion
	}
}
