/*
 * Backs a password dialog for an encrypted backup. Unlock is enabled only when a password is
 * entered. It then works out the device OS version, sends a DecryptBackupMessage with the
 * password, and closes with true. For app-sourced backups on OS major version 13 or later, it
 * first flags the case, asks the view to resize, and waits ten seconds before closing.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.AppleDevice.Device;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.Enums;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CommonServiceLocator;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public class UnlockContentPopupViewModel : CommonDialogViewModel, IModalDialogViewModel
    {
        public UnlockContentPopupViewModel(ILogger logger) : base(logger)
        {
        }
        protected override Task ExecuteOnLoad()
        {
            // Reset on every load so that a reused instance does not start with the flag still
            // set.
            IsIos13CaseAndPasswordProvided = false;
            return Task.FromResult(0);
        }
        
        #region Commands
        private ICommand _unlockCommand;
        private string _password;
        private bool _isIos13CaseAndPasswordProvided;
        private bool _showBackupDecryptionError;

        public string Password
        {
            get { return _password; }
            set { Set(() => Password, ref _password, value); }
        }
        
        public bool IsIos13CaseAndPasswordProvided
        {
            get { return _isIos13CaseAndPasswordProvided; }
            set { Set(() => IsIos13CaseAndPasswordProvided, ref _isIos13CaseAndPasswordProvided, value); }
        }
        
        public bool ShowBackupDecryptionError
        {
            get { return _showBackupDecryptionError; }
            set { Set(() => ShowBackupDecryptionError, ref _showBackupDecryptionError, value); }
        }

        public ICommand UnlockCommand
        {
            get
            {
                return _unlockCommand ?? (_unlockCommand =
                    new RelayCommand(async () =>
                    {
                        RecoveryStateViewModel recoveryStateViewModel = ServiceLocator.Current.GetInstance<RecoveryStateViewModel>();
                        // The null-conditional chain leaves the version null when the state or its
                        // scan description is missing.
                        var deviceVersion = recoveryStateViewModel?.ScanDescription?.DeviceOsVersion;
                        try
                        {
                            // The device is queried only when the description has no version and
                            // the backup comes from the app. Any failure, including a null Device,
                            // is ignored and leaves the version empty.
                            if (string.IsNullOrEmpty(deviceVersion) && 
                                recoveryStateViewModel?.ScanDescription?.BackupSource == BackupSource.FromApp)
                            {
                                deviceVersion = await ServiceLocator.Current.GetInstance<IAppleDeviceManager>()
                                    .GetOSDeviceVersion(recoveryStateViewModel.Device.DeviceUniqueIdentifier);
                            }
                        }
                        catch { }

                        if (!string.IsNullOrEmpty(deviceVersion))
                        {
                            // TryParse overwrites this value. A version needs at least two parts,
                            // so "13.2" parses with Major 13 and qualifies, while "13" fails and
                            // is skipped.
                            Version currentVersion = new Version(1, 0);
                            // recoveryStateViewModel and ScanDescription cannot be null here,
                            // because deviceVersion can only be non-empty if both were reached.
                            if (Version.TryParse(deviceVersion, out currentVersion) && currentVersion.Major >= 13 && recoveryStateViewModel.ScanDescription.BackupSource == BackupSource.FromApp)
                            {
                                IsIos13CaseAndPasswordProvided = true;
                                MessengerInstance.Send(new ResizeUnlockContentPopupMessage());
                            }
                        }
                        // Sent in every case, even when no version could be determined.
                        MessengerInstance.Send(new DecryptBackupMessage(Password));
                        
                        if (IsIos13CaseAndPasswordProvided)
                        {
                            // In the iOS 13 case, the dialog stays open for 10000 ms after the
                            // decrypt request before closing.
                            await Task.Delay(10000);
                        }
                        DialogResult = true;
                    },
                    () =>
                    {
                        // The unlock command stays disabled while the password is null or empty.
                        return !string.IsNullOrEmpty(Password);
                    }));
            }
        }
        #endregion

        
    }
}
