/*
 * Exposes the application's view models and the shared message bus as read-only properties, so
 * callers can reach them all through one object. Every view-model property delegates straight to
 * ServiceLocator.Current.GetInstance<T>() at the moment it is read, so the locator itself holds no
 * instances and no state. Whether repeated reads return the same object or a fresh one is decided
 * by how each type was registered in the container, not here. The container behind
 * ServiceLocator.Current has to be set up, with every type listed here registered, before any of
 * these getters is first read.
 */
using ZALNETRO.DeviceRecovery.ViewModel.Popups;
using ZALNETRO.DeviceRecovery.ViewModel.ExportRestore;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;

namespace ZALNETRO.DeviceRecovery.ViewModel
{    
    /// <summary>
    /// Has no fields and no constructor logic, so creating several locator objects costs nothing
    /// and they all resolve against the same global container.
    /// </summary>
    public class ViewModelLocator
    {       
        /// <summary>
        /// Static so it can be reached without a locator instance; it returns MVVM Light's
        /// process-wide Messenger.Default, so every sender and receiver using it shares one
        /// channel.
        /// </summary>
        public static IMessenger ApplicationMessenger
        {
            get
            {
                return Messenger.Default;
            }
        }

        /// <summary>
        /// Resolved anew from the container on each read rather than cached in a field, so the
        /// lifetime of the shell view model is whatever its registration says.
        /// </summary>
        public ShellViewModel Shell
        {
            get
            {
                return ServiceLocator.Current.GetInstance<ShellViewModel>();
            }
        }

        #region Popups ViewModel
        /// <summary>
        /// The popup properties below all follow one pattern: the property name is what callers
        /// use, and the generic argument is the type requested from the container. A type the
        /// container cannot resolve causes an error at the time of that read, not when the locator
        /// is created.
        /// </summary>
        public DeviceCountExceededPopupViewModel DeviceCountExceededPopup
        {
            get
            {
                return ServiceLocator.Current.GetInstance<DeviceCountExceededPopupViewModel>();
            }
        }

        public NewDevicePromptPopupViewModel NewDevicePromptPopup
        {
            get
            {
                return ServiceLocator.Current.GetInstance<NewDevicePromptPopupViewModel>();
            }
        }

        public DeleteScanConfirmationPopupViewModel DeleteScanConfirmationPopup
        {
            get
            {
                return ServiceLocator.Current.GetInstance<DeleteScanConfirmationPopupViewModel>();
            }
        }

        public StopScanConfirmationPopupViewModel StopScanConfirmationPopup
        {
            get
            {
                return ServiceLocator.Current.GetInstance<StopScanConfirmationPopupViewModel>();
            }
        }

        public NewScanConfirmationPopupViewModel NewScanConfirmationPopup
        {
            get
            {
                return ServiceLocator.Current.GetInstance<NewScanConfirmationPopupViewModel>();
            }
        }

        public CloseWindowConfirmationPopupViewModel CloseWindowConfirmationPopup
        {
            get
            {
                return ServiceLocator.Current.GetInstance<CloseWindowConfirmationPopupViewModel>();
            }
        }

        public NoDataSelectedPopupViewModel NoDataSelectedPopup
        {
            get
            {
                return ServiceLocator.Current.GetInstance<NoDataSelectedPopupViewModel>();
            }
        }

        public ExportPopupViewModel ExportPopup
        {
            get
            {
                return ServiceLocator.Current.GetInstance<ExportPopupViewModel>();
            }
        }

        public PrintToPdfPopupViewModel PrintToPdfPopup
        {
            get
            {
                return ServiceLocator.Current.GetInstance<PrintToPdfPopupViewModel>();
            }
        }

        public RestorePopupViewModel RestorePopup
        {
            get
            {
                return ServiceLocator.Current.GetInstance<RestorePopupViewModel>();
            }
        }

        public CancelExportConfirmationPopupViewModel CancelExportConfirmationPopup
        {
            get
            {
                return ServiceLocator.Current.GetInstance<CancelExportConfirmationPopupViewModel>();
            }
        }

        public CancelRestoreConfirmationPopupViewModel CancelRestoreConfirmationPopup
        {
            get
            {
                return ServiceLocator.Current.GetInstance<CancelRestoreConfirmationPopupViewModel>();
            }
        }

        /// <summary>
        /// From here on the getters are written on one line; the behaviour is the same as the
        /// expanded form above.
        /// </summary>
        public AdvancedSearchPopupViewModel AdvancedSearchPopup
        {
            get { return ServiceLocator.Current.GetInstance<AdvancedSearchPopupViewModel>(); }
        }

        public ConnectiOSTroubleshootPopupViewModel ConnectiOSTroubleshootPopup
        {
            get { return ServiceLocator.Current.GetInstance<ConnectiOSTroubleshootPopupViewModel>(); }
        }

        public ActivationPopupViewModel ActivationPopup
        {
            get { return ServiceLocator.Current.GetInstance<ActivationPopupViewModel>(); }
        }

        public UpgradePopupViewModel UpgradePopup
        {
            get { return ServiceLocator.Current.GetInstance<UpgradePopupViewModel>(); }
        }

        public DiscountPopupViewModel DiscountPopup
        {
            get { return ServiceLocator.Current.GetInstance<DiscountPopupViewModel>(); }
        }

        public UpdatePopupViewModel UpdatePopup
        {
            get { return ServiceLocator.Current.GetInstance<UpdatePopupViewModel>(); }
        }

        public NoMessageFoundOnFirstrunPopupViewModel NoMessageFoundOnFirstrunPopup
        {
            get { return ServiceLocator.Current.GetInstance<NoMessageFoundOnFirstrunPopupViewModel>(); }
        }

        public NoDataFoundPopupViewModel NoDataFoundPopup
        {
            get { return ServiceLocator.Current.GetInstance<NoDataFoundPopupViewModel>(); }
        }

        public ScanCompletedPopupViewModel ScanCompletedPopup
        {
            get { return ServiceLocator.Current.GetInstance<ScanCompletedPopupViewModel>(); }
        }

        public ScanCompletedFirstRunPopupViewModel ScanCompletedFirstRunPopup
        {
            get { return ServiceLocator.Current.GetInstance<ScanCompletedFirstRunPopupViewModel>(); }
        }

        public PopupWithStepsViewModel PopupWithSteps
        {
            get { return ServiceLocator.Current.GetInstance<PopupWithStepsViewModel>(); }
        }

        public NotEnoughFreeSpacePopupViewModel NotEnoughFreeSpacePopup
        {
            get { return ServiceLocator.Current.GetInstance<NotEnoughFreeSpacePopupViewModel>(); }
        }

        public DeviceGeneralExceptionHandlingPopupViewModel DeviceGeneralExceptionHandlingPopup
        {
            get { return ServiceLocator.Current.GetInstance<DeviceGeneralExceptionHandlingPopupViewModel>(); }
        }

        public UnlockContentPopupViewModel UnlockContentPopup
        {
            get { return ServiceLocator.Current.GetInstance<UnlockContentPopupViewModel>(); }
        }

        public ForceUpdatePopupViewModel ForceUpdatePopup
        {
            get { return ServiceLocator.Current.GetInstance<ForceUpdatePopupViewModel>(); }
        }

        public RestartSoftwareConfirmationPopupViewModel RestartSoftwareConfirmationPopup
        {
            get { return ServiceLocator.Current.GetInstance<RestartSoftwareConfirmationPopupViewModel>(); }
        }

        /// <summary>
        /// The property name ItunesVersionOutOfDatePopup differs from the resolved type
        /// ItunesVersionOutOfDateViewModel, so code that looks this popup up by name must use the
        /// property name, not the type name.
        /// </summary>
        public ItunesVersionOutOfDateViewModel ItunesVersionOutOfDatePopup
        {
            get { return ServiceLocator.Current.GetInstance<ItunesVersionOutOfDateViewModel>(); }
        }

        /// <summary>
        /// Referenced as TurnOnFlighModePopup, spelled exactly as declared; a rename has to be
        /// matched everywhere the property is referred to by name.
        /// </summary>
        public TurnOnFlightModePopupViewModel TurnOnFlighModePopup
        {
            get { return ServiceLocator.Current.GetInstance<TurnOnFlightModePopupViewModel>(); }
        }

        public NoUpdateAvailablePopupViewModel NoUpdateAvailablePopup
        {
            get { return ServiceLocator.Current.GetInstance<NoUpdateAvailablePopupViewModel>(); }
        }

        /// <summary>
        /// Like ItunesVersionOutOfDatePopup, the exposed name WhatIsIncrementalBackupPopup differs
        /// from the type it resolves, WhatsIsIncrementalBackupViewModel.
        /// </summary>
        public WhatsIsIncrementalBackupViewModel WhatIsIncrementalBackupPopup
        {
            get
            {
                return ServiceLocator.Current.GetInstance<WhatsIsIncrementalBackupViewModel>();
            }
        }

        public EncryptedDeviceNotCompatibleWithIncBackupViewModel EncryptedDeviceNotCompatibleWithIncBackupPopup
        {
            get
            {
                return ServiceLocator.Current.GetInstance<EncryptedDeviceNotCompatibleWithIncBackupViewModel>();
            }
        }

        public GoBackHomeConfirmationPopupViewModel GoBackHomeConfirmationPopup
        {
            get
            {
                return ServiceLocator.Current.GetInstance<GoBackHomeConfirmationPopupViewModel>();
            }
        }

        /// <summary>
        /// Kept apart from NotEnoughFreeSpacePopup: each of the two resolves its own registered
        /// type, so they are distinct container entries.
        /// </summary>
        public NotEnoughFreeSpaceForExportPopupViewModel NotEnoughFreeSpaceForExportPopup
        {
            get { return ServiceLocator.Current.GetInstance<NotEnoughFreeSpaceForExportPopupViewModel>(); }
        }
        #endregion     

        /// <summary>
        /// Static with an empty body, so calling it has no effect on the container or on any view
        /// model already resolved.
        /// </summary>
        public static void Cleanup()
        {
        }
    }   
}
