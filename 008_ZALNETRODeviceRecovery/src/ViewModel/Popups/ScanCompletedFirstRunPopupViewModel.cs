/*
 * View model for a popup shown after a completed scan; its view-scan command answers with
 * DialogResult true. The constructor keeps the injected recovery state and analytics service and
 * pulls the shell view model from the global service locator, so the locator must already be
 * configured when this popup is created.
 */
using System.Windows.Input;
using CommonServiceLocator;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIos;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Tracking;
using ZALNETRO.Utils;
using ED.Shared.Data;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public sealed class ScanCompletedFirstRunPopupViewModel : CommonDialogViewModel
    {
        #region Private members

        private ICommand _viewScanCommand;
        private ICommand _goToUploadYourBackupCommand;

        private readonly ShellViewModel _shellViewModel;
        private readonly RecoveryStateViewModel _recoveryStateViewModel;
        private readonly IMixPanelAnalyticsApi _mixPanelAnalyticsApi;
        #endregion

        #region Public members

        /// <summary>
        /// View Scan Command
        /// </summary>
        public ICommand ViewScanCommand
        {
            get
            {
                // Created on first read and reused afterwards.
                return _viewScanCommand ?? (_viewScanCommand = new RelayCommand(() =>
                {
                    DialogResult = true;
                }));
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Creates the dialog ViewModel
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="recoveryStateViewModel"></param>
        /// <param name="mixPanelAnalyticsApi"></param>
        public ScanCompletedFirstRunPopupViewModel(ILogger logger, RecoveryStateViewModel recoveryStateViewModel,
            IMixPanelAnalyticsApi mixPanelAnalyticsApi)
            : base(logger)
        {
            // Resolved through ServiceLocator rather than the constructor, so resolution happens
            // at construction time and fails there if ShellViewModel cannot be provided.
            _shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();

            _recoveryStateViewModel = recoveryStateViewModel;
            _mixPanelAnalyticsApi = mixPanelAnalyticsApi;
        }

        #endregion
    }
}
