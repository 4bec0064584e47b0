/*
 * Dialog shown when a scan completes. ViewScan sets DialogResult to true, and ShowActivationDialog
 * does the same and then sends a global message requesting the upgrade popup. The constructor
 * stores a recovery state view model and an analytics client passed in by injection, and resolves
 * the shell view model from the service locator.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Tracking;
using Ninject.Extensions.Logging;
using System.Windows.Input;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public sealed class ScanCompletedPopupViewModel : CommonDialogViewModel
    {
        private ICommand _viewScanCommand;
        public ICommand ViewScanCommand
        {
            get { return _viewScanCommand ?? (_viewScanCommand = new RelayCommand(() => { DialogResult = true; })); }
        }

        private ICommand _viewActivationDialogCommand;
        public ICommand ShowActivationDialogCommand
        {
            get
            {
                return _viewActivationDialogCommand ?? (_viewActivationDialogCommand = new RelayCommand(() =>
                {
                    // DialogResult is set before the upgrade popup request is sent.
                    DialogResult = true;
                    MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.UpgradePopup));
                }));
            }
        }

        private ICommand _goToUploadYourBackupCommand;

        private readonly ShellViewModel _shellViewModel;
        private readonly IMixPanelAnalyticsApi _mixPanelAnalyticsApi;
        private readonly RecoveryStateViewModel _recoveryStateViewModel;

        public ScanCompletedPopupViewModel(ILogger logger, 
                                           RecoveryStateViewModel recoveryStateViewModel,
                                           IMixPanelAnalyticsApi mixPanelAnalyticsApi) : base(logger)
        {
            // Taken from the global service locator, while the other dependencies arrive through
            // constructor parameters.
            _shellViewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<ShellViewModel>();
            _mixPanelAnalyticsApi = mixPanelAnalyticsApi;
            _recoveryStateViewModel = recoveryStateViewModel;
        }
    }
}
