/*
 * Backs a modal confirmation popup: its one command sets DialogResult to true, and the second
 * partial part hands that value to MvvmDialogs through an explicit IModalDialogViewModel property.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System.ComponentModel;
using System.Windows.Input;

namespace ZALNETRO.ER01Installer.ViewModel.Popups
{
	public sealed partial class CloseWindowConfirmationPopupViewModel : CommonDialogViewModel, IModalDialogViewModel, INotifyPropertyChanged
	{
		#region Bindings

		private ICommand _closeWindowCommand;

		public ICommand CloseWindowCommand
		{
			// Built on first read and cached in the field, so every binding shares one command
			// instance.
			get { return _closeWindowCommand ?? (_closeWindowCommand = new RelayCommand(() =>
			{
				DialogResult = true;
			})); }
		}

		#endregion
		public CloseWindowConfirmationPopupViewModel(ILogger logger) : base(logger)
		{
		}
	}

	public sealed partial class CloseWindowConfirmationPopupViewModel
	{
		#region Explicit Properties

		bool? IModalDialogViewModel.DialogResult
		{
			get { return this.DialogResult; }
		}
		#endregion
	}
}
