/*
 * Header entry for the scan results: it holds device details (name, model, OS version, backup
 * source, device type, encryption flag) and preformatted existing and deleted item counts as
 * bindable properties, plus license info for the view. Its three item-click commands all forward
 * the clicked item in a SelectScanItemMessage, leaving selection handling to whoever listens. The
 * constructor fixes its base settings so it appears as an expanded entry with no count, typed as
 * Device.
 */
using System;
using ED.Shared.ScanItems.Base;
using ZALNETRO.AppleDevice.DeviceDetector.Data;
using ZALNETRO.DeviceLicenseManagement.Utils;
using ZALNETRO.Enums;
using ZALNETRO.Infrastructure;
using ZALNETRO.MVVM.ViewModel;
using ED.Shared.Data;
using ED.Shared.Messages;
using GalaSoft.MvvmLight.CommandWpf;
using Ninject.Extensions.Logging;
using System.Windows.Input;

namespace ZALNETRO.DeviceRecovery.ViewModel.ScanResults
{
    /// <summary>
    /// Inherits Type, Count, IsExpanded and AreDisplayOptionsAvailable from ScanItemsViewModelBase;
    /// the constructor sets all four.
    /// </summary>
    public sealed class ScanReportViewModel : ScanItemsViewModelBase
    {
        #region Private members

        /// <summary>
        /// Changed only from outside through IsScanComplete; nothing in this class assigns it.
        /// </summary>
        private bool _isScanComplete;
        private ICommand _itemClickCommand;
        private ICommand _itemClickWithExitngFilterCommand;
        private ICommand _itemClickWithDeletedFilterCommand;
        private string _deviceName;
        private string _deviceModel;
        /// <summary>
        /// Counts are held as strings, so whoever fills them supplies already formatted text.
        /// </summary>
        private string _existingItems;
        private string _deletedItems;
        private string _osVersion;
        private BackupSource _backupSource;
        private DeviceType _deviceType;
        private string _productType;
        private bool _isEncrypted;
        #endregion

        #region View binding properties
        
        public bool IsScanComplete
        {
            get
            {
                return _isScanComplete;
            }
            set
            {
                Set(() => IsScanComplete, ref _isScanComplete, value);
            }
        }

        public ICommand ItemClickCommand
        {
            get
            {
                // RelayCommand<T> passes the binding's CommandParameter as vm; the command only
                // wraps it in a message and does not select anything itself.
                return _itemClickCommand ?? (_itemClickCommand = new RelayCommand<ScanItemsViewModelBase>(vm =>
                    {
                        MessengerInstance.Send(new SelectScanItemMessage(vm));
                    }));
            }
        }

        /// <summary>
        /// Sends the same message as ItemClickCommand, so recipients cannot tell which of the three
        /// commands fired.
        /// </summary>
        public ICommand ItemClickWithExitngFilterCommand
        {
            get
            {
                return _itemClickWithExitngFilterCommand ?? (_itemClickWithExitngFilterCommand = new RelayCommand<ScanItemsViewModelBase>(vm =>
                {
                    MessengerInstance.Send(new SelectScanItemMessage(vm));
                }));
            }
        }

        /// <summary>
        /// Also identical in effect to ItemClickCommand.
        /// </summary>
        public ICommand ItemClickWithDeletedFilterCommand
        {
            get
            {
                return _itemClickWithDeletedFilterCommand ?? (_itemClickWithDeletedFilterCommand = new RelayCommand<ScanItemsViewModelBase>(vm =>
                {
                    MessengerInstance.Send(new SelectScanItemMessage(vm));
                }));
            }
        }
       
        /// <summary>
        /// Device Name
        /// </summary>
        public string DeviceName
        {
            get { return _deviceName; }
            // MVVM Light's Set stores the value and raises PropertyChanged only when it differs
            // from the current one, so reassigning the same name triggers no UI update.
            set { Set(() => DeviceName, ref _deviceName, value); }
        }

        public string DeviceModel
        {
            get { return _deviceModel; }
            set { Set(() => DeviceModel, ref _deviceModel, value); }
        }

        public string OsVersion
        {
            get { return _osVersion; }
            set { Set(() => OsVersion, ref _osVersion, value); }
        }

        /// <summary>
        /// Existing items
        /// </summary>
        public string ExistingItems
        {
            get { return _existingItems; }
            set { Set(() => ExistingItems, ref _existingItems, value); }
        }

        /// <summary>
        /// Deleted items
        /// </summary>
        public string DeletedItems
        {
            get { return _deletedItems; }
            set { Set(() => DeletedItems, ref _deletedItems, value); }
        }

        public BackupSource BackupSource
        {
            get { return _backupSource; }
            set { Set(() => BackupSource, ref _backupSource, value); }
        }

        public DeviceType DeviceType
        {
            get { return _deviceType; }
            set { Set(() => DeviceType, ref _deviceType, value); }
        }

        public bool IsEncrypted
        {
            get { return _isEncrypted; }
            set { Set(() => IsEncrypted, ref _isEncrypted, value); }
        }

        #region Licensing stuff
        /// <summary>
        /// Exposes LicenseInfo NInject injected viewmodel to view
        /// </summary>
        public ILicenseInfoViewModel LicenseInfoViewModel
        {
            // Set once in the constructor; the private setter keeps the view from replacing it.
            get;
            private set;
        }
        #endregion

        #region Ctors

        /// <summary>
        /// Scan report ViewModel ctor
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="licenseInfoViewModel"></param>
        public ScanReportViewModel(ILogger logger,
                                   ILicenseInfoViewModel licenseInfoViewModel) 
            : base(logger)
        {
            LicenseInfoViewModel = licenseInfoViewModel;

            // Marks the entry as representing the Device type rather than a scanned item type.
            Type = typeof (Device);
            // Display options are turned off and Count left null, so this entry carries no item
            // count of its own; the summary figures live in ExistingItems and DeletedItems.
            AreDisplayOptionsAvailable = false;
            Count = null;
            // Starts expanded.
            IsExpanded = true;
        }
        #endregion
        #endregion
    }
}
