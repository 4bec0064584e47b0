/*
 * Backs the tray icon. Its menu commands turn clicks into messenger messages that other receivers
 * handle, such as showing the console, starting a device scan or opening a popup. Each command is
 * built on first access and cached in its backing field. Incoming TrayPopupMessage values are
 * turned into boolean flags the tray view can bind to. Exit only raises a confirmation flag and
 * closes nothing itself.
 */
using System;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.Console.Messages;
using ZALNETRO.Enums;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Console.Utils;
using Ninject.Extensions.Logging;

namespace ZALNETRO.Console.ViewModel
{
    public class NotifyIconViewModel : CommonViewModel
    {
        #region Constructors

        public NotifyIconViewModel(ILogger logger)
            : base(logger)
        {
            // Maps each tray popup type to its flag and only ever sets that flag to true. An
            // unlisted type throws ArgumentOutOfRangeException inside the messenger dispatch.
            MessengerInstance.Register<TrayPopupMessage>(this, m =>
            {
                switch (m.Type)
                {
                    case TrayPopupMessage.TrayPopupType.ScanDevice:
                        IsScanDeviceInTrayShown = true;
                        break;
                    case TrayPopupMessage.TrayPopupType.Advert:
                        IsAdvertInTrayShown = true;
                        break;
                    case TrayPopupMessage.TrayPopupType.ScanCompleted:
                        IsScanCompletedInTrayShown = true;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            });
        }

        #endregion Constructors

        #region Properties & Indexers

        /// <summary>
        /// Backing fields for the lazily created commands; each stays null until its property is
        /// first read.
        /// </summary>
        private ICommand _showWindowCommand;
        private ICommand _exitApplicationCommand;
        private ICommand _aboutCommand;
        private ICommand _activateCommand;
        private ICommand _openSettingsCommand;
        private ICommand _updateDefinitionsCommand;
        private ICommand _updateSoftwareCommand;
        private ICommand _scanSdCardCommand;
        private ICommand _scanWindowsCommand;
        private ICommand _scanAndroidCommand;
        private ICommand _scanIosCommand;
        /// <summary>
        /// Backing fields for the bindable flags below; they start false.
        /// </summary>
        private bool _isExitConfirmationShown;
        private bool _isScanDeviceInTrayShown;
        private bool _isAdvertInTrayShown;
        private bool _isScanCompletedInTrayShown;

        /// <summary>
        /// Shows the window.
        /// </summary>
        public ICommand ShowWindowCommand
        {
            get
            {
                // Sends visibility true so the console window is shown; OpenSettingsCommand sends
                // the same message before its popup.
                return _showWindowCommand ??
                       (_showWindowCommand = new RelayCommand(
                                                 () => MessengerInstance.Send(new ChangeConsoleVisibilityMessage(true))));
            }
        }

        /// <summary>
        /// Asks to confirm exiting the application.
        /// </summary>
        public ICommand ExitApplicationCommand
        {
            get
            {
                return _exitApplicationCommand ?? (_exitApplicationCommand = new RelayCommand(() =>
                {
                    // Nothing exits here. The command only sets the flag, and any dialog or actual
                    // exit is left to whatever observes IsExitConfirmationShown.
                    IsExitConfirmationShown = true;
                }));
            }
        }

        /// <summary>
        /// Starts iOS device scan.
        /// </summary>
        public ICommand ScanIosCommand
        {
            get
            {
                // The four scan commands differ only in the DeviceType they send: Iphone, Android,
                // WindowsPhone or SdCard.
                return _scanIosCommand ??
                       (_scanIosCommand = new RelayCommand(
                                             () => MessengerInstance.Send(new StartDeviceScanMessage(DeviceType.Iphone))));
            }
        }

        /// <summary>
        /// Starts Android device scan.
        /// </summary>
        public ICommand ScanAndroidCommand
        {
            get
            {
                return _scanAndroidCommand ??
                       (_scanAndroidCommand = new RelayCommand(
                                                 () =>
                                                 MessengerInstance.Send(new StartDeviceScanMessage(DeviceType.Android))));
            }
        }

        /// <summary>
        /// Starts Windows device scan.
        /// </summary>
        public ICommand ScanWindowsCommand
        {
            get
            {
                // Windows scans are requested as DeviceType.WindowsPhone.
                return _scanWindowsCommand ??
                       (_scanWindowsCommand = new RelayCommand(
                                                 () =>
                                                 MessengerInstance.Send(new StartDeviceScanMessage(
                                                                            DeviceType.WindowsPhone))));
            }
        }

        /// <summary>
        /// Starts SD card device scan.
        /// </summary>
        public ICommand ScanSdCardCommand
        {
            get
            {
                return _scanSdCardCommand ??
                       (_scanSdCardCommand = new RelayCommand(
                                                 () => MessengerInstance.Send(
                                                     new StartDeviceScanMessage(DeviceType.SdCard))));
            }
        }

        /// <summary>
        /// Updates software.
        /// </summary>
        public ICommand UpdateSoftwareCommand
        {
            get
            {
                // Does not update anything directly; it asks for the CheckAppUpdates popup
                // instead.
                return _updateSoftwareCommand ??
                       (_updateSoftwareCommand = new RelayCommand(
                                                     () =>
                                                     MessengerInstance.Send(
                                                         new OpenPopupMessage(
                                                             OpenPopupMessage.PopupType.CheckAppUpdates))));
            }
        }

        /// <summary>
        /// Updates definitions.
        /// </summary>
        public ICommand UpdateDefinitionsCommand
        {
            get
            {
                // Unlike UpdateSoftwareCommand, this sends an UpdateAppMessage for definitions
                // rather than opening a popup.
                return _updateDefinitionsCommand ?? (_updateDefinitionsCommand = new RelayCommand(
                                                         () => MessengerInstance.Send(
                                                             new UpdateAppMessage(UpdateAppMessage.UpdateType.Definitions))));
            }
        }

        /// <summary>
        /// Opens settings.
        /// </summary>
        public ICommand OpenSettingsCommand
        {
            get
            {
                return _openSettingsCommand ?? (_openSettingsCommand = new RelayCommand(
                                                    () =>
                                                    {
                                                        // The console is made visible first, so the settings
                                                        // popup request follows a shown window.
                                                        MessengerInstance.Send(new ChangeConsoleVisibilityMessage(true));
                                                        MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.Settings));
                                                    }));
            }
        }

        /// <summary>
        /// Opens activation view
        /// </summary>
        public ICommand ActivateCommand
        {
            get
            {
                // Uses GlobalOpenPopupMessage rather than OpenPopupMessage, so it reaches the
                // receivers registered for that message type instead of the ordinary popup
                // handlers.
                return _activateCommand ?? (_activateCommand = new RelayCommand(
                                                () =>
                                                MessengerInstance.Send(
                                                    new GlobalOpenPopupMessage(
                                                        GlobalOpenPopupMessage.PopupType.Activation))));
            }
        }

        /// <summary>
        /// Opens about view
        /// </summary>
        public ICommand AboutCommand
        {
            get
            {
                // Opens the About popup through the same OpenPopupMessage path as settings, but
                // without first showing the console.
                return _aboutCommand ?? (_aboutCommand = new RelayCommand(
                                             () => MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.About))));
            }
        }

        public bool IsExitConfirmationShown
        {
            get { return _isExitConfirmationShown; }
            // Set writes through the ref field and gets the property expression so the change can
            // be announced under this property's name.
            set { Set(() => IsExitConfirmationShown, ref _isExitConfirmationShown, value); }
        }

        public bool IsScanDeviceInTrayShown
        {
            get { return _isScanDeviceInTrayShown; }
            // The ScanDevice tray message sets this to true; clearing it is left to other callers
            // of the public setter.
            set { Set(() => IsScanDeviceInTrayShown, ref _isScanDeviceInTrayShown, value); }
        }

        public bool IsAdvertInTrayShown
        {
            get { return _isAdvertInTrayShown; }
            set { Set(() => IsAdvertInTrayShown, ref _isAdvertInTrayShown, value); }
        }

        public bool IsScanCompletedInTrayShown
        {
            get { return _isScanCompletedInTrayShown; }
            set { Set(() => IsScanCompletedInTrayShown, ref _isScanCompletedInTrayShown, value); }
        }

        #endregion Properties & Indexers
    }
}
