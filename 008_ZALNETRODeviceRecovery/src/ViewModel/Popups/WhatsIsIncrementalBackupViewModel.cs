/*
 * Serves both as a tab step and as a modal dialog explaining incremental backups. Its one command
 * asks, by message, for the settings popup to open and then closes with true. Any exception is
 * logged and leaves the dialog open. The step reports order 2 and a fixed step name.
 */
using GalaSoft.MvvmLight.Command;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System;
using System.Windows.Input;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public class WhatsIsIncrementalBackupViewModel : TabStepViewModelBase, IModalDialogViewModel
    {
        public WhatsIsIncrementalBackupViewModel(ILogger logger) : base(logger)
        {
        }

        #region Commands
        private ICommand _goToSettingsPageCommand;
        public ICommand VisitSettingsCommand
        {
            get
            {
                return _goToSettingsPageCommand ?? (_goToSettingsPageCommand =
                    new RelayCommand(() =>
                    {
                        try
                        {
                            MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.Settings));
                            // Reached only if Send does not throw. When it does throw, no result
                            // is set and the exception is logged instead.
                            DialogResult = true;
                        }
                        catch (Exception ex)
                        {
                            _logger.ErrorException(ex.Message, ex);
                        }
                    }));
            }
        }

        /// <summary>
        /// Adds nothing beyond the base behavior, passing the state straight through.
        /// </summary>
        public override void OnStepEntered(object state)
        {
            base.OnStepEntered(state);
        }
        #endregion


        public override int Order => 2;

        public override string StepName => "WhatsIsIncrementalBackupPopup";
    }


}
