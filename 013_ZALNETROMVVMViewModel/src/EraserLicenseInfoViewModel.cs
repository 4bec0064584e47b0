/*
 * Keeps an eraser tool's license state (mode, expiry, expired flag) for the UI and offers commands
 * to buy and activate. License changes raised by the licensing service trigger CheckStatusAsync,
 * which copies fresh data into the bindable properties and re-raises the change to this object's
 * own listeners. A null status result means the network call failed, and a no-connection popup is
 * shown. Activation forwards the code to the licensing service and publishes an analytics event
 * carrying a XOR-scrambled, Base64-encoded copy of the code. Purchase opens a store link with UTM
 * tracking parameters through the messenger.
 */
using System;
using System.Text;
using ZALNETRO.DeviceLicenseManagement;
using ZALNETRO.DeviceLicenseManagement.Utils;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.Infrastructure.Settings;
using ZALNETRO.Infrastructure.Settings.EnigmaEraser;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.Tracking;
using ZALNETRO.Utils;
using Ninject.Extensions.Logging;
using GalaSoft.MvvmLight.CommandWpf;

namespace ZALNETRO.MVVM.ViewModel {
    public class EraserLicenseInfoViewModel : CommonViewModel, ILicenseInfoViewModel {
        #region [ Fields ]
        private readonly ILicensing _licensing;
        private readonly IRegistrySettings<EnigmaEraserRegistrySettings> _userRegistrySettings;
        private readonly ConfigurationViewModel _configurationViewModel;
        private readonly IMixPanelAnalyticsApi _mixpanelAnalyticsApi;
        private LicenseMode _mode;
        private bool _isExpired;
        private DateTime? _expires;
        /// <summary>
        /// Created lazily on the first read of BuyNowCommand and reused afterwards.
        /// </summary>
        private RelayCommand<MixpanelEventViewModel> _buyNowCommand;
        #endregion

        #region [ Licence Data ]
        public event EventHandler<LicenseDataEventArgs> LicenseUpdated;
        public LicenseMode Mode {
            get { return _mode; }
            set {
                // Set raises a change for Mode only when the value differs, but IsTrialMode and
                // the command's can-execute are refreshed on every assignment.
                Set(() => Mode, ref _mode, value);
                RaisePropertyChanged(() => IsTrialMode);
                BuyNowCommand.RaiseCanExecuteChanged();
            }
        }
        public bool IsExpired {
            get { return _isExpired; }
            set { Set(() => IsExpired, ref _isExpired, value); }
        }
        /// <summary>
        /// Every accessor in this group throws NotImplementedException, so views bound to this view
        /// model must not read slot, retail or activation-count data.
        /// </summary>
        public int? AvailableSlots {
            get {
                throw new NotImplementedException("Not implemented for Eraser tool");
            }
            set {
                throw new NotImplementedException("Not implemented for Eraser tool");
            }
        }
        public int? DefaultAvailableSlots {
            get {
                throw new NotImplementedException("Not implemented for Eraser tool");
            }
        }
        public int? UsedSlots {
            get {
                throw new NotImplementedException("Not implemented for Eraser tool");
            }
        }
        #endregion

        #region [ Licence logic ]

        public bool IsTrialMode {
            get { return Mode == LicenseMode.Trial; }
        }

        public bool CanUpgrade {
            get {
                throw new NotImplementedException("Not implemented for Eraser tool");
            }
        }

        public string GetUtmLink() {
            // The assembly version goes into utm_content; for example, version 1.2.3 yields
            // "utm_content=v1.2.3".
            return string.Format("?utm_source=Software&utm_medium=Windows&utm_campaign=EraserEmail&utm_content=v{0}", AssemblyInfo.Version);
        }

        public RelayCommand<MixpanelEventViewModel> BuyNowCommand {
            get {
                // The constructor's first Mode assignment reads this property and creates the
                // command before the service fields are assigned; this works because the lambda
                // reads _mixpanelAnalyticsApi only when it runs.
                return _buyNowCommand ?? (_buyNowCommand = new RelayCommand<MixpanelEventViewModel>( async mixpanelParamater => {
                    await _mixpanelAnalyticsApi.PublishGUIControlEvent(mixpanelParamater.ApplicationName, mixpanelParamater.PageName, mixpanelParamater.ControlName, mixpanelParamater.Action);
                    // The link is sent only after the analytics event has been awaited, so if
                    // publishing throws, no browser link is opened.
                    var storeUrl = "https://store.shop.example/order/checkout.php?PRODS=31597288&QTY=1&CART=1&CARD=2&SHORT_FORM=1&ORDERSTYLE=nLWsm5XfhHU=SRC=ERASERSOFTWAREUNLOCK";
                    MessengerInstance.Send(new OpenInternetLinkMessage(storeUrl + this.GetUtmLink()));
                }, false));
            }
        }

        public bool IsRetail {
            get {
                throw new NotImplementedException("Not implemented for Eraser tool");
            }
            set {
                throw new NotImplementedException("Not implemented for Eraser tool");
            }
        }

        public bool IsAmazonRetail {
            get {
                throw new NotImplementedException("Not implemented for Eraser tool");
            }
            set {
                throw new NotImplementedException("Not implemented for Eraser tool");
            }
        }

        public DateTime? Expires {
            get { return _expires; }
            set { Set(() => Expires, ref _expires, value); }
        }

        public int Activations {
            get {
                throw new NotImplementedException("Not implemented for Eraser tool");
            }
            set {
                throw new NotImplementedException("Not implemented for Eraser tool");
            }
        }

        public int MaxActivations {
            get {
                throw new NotImplementedException("Not implemented for Eraser tool");
            }
            set {
                throw new NotImplementedException("Not implemented for Eraser tool");
            }
        }

        public int UsedActivations {
            get {
                throw new NotImplementedException("Not implemented for Eraser tool");
            }
        }

        #endregion

        public EraserLicenseInfoViewModel(ILogger logger, ILicensing licensing, IRegistrySettings<EnigmaEraserRegistrySettings> userRegistrySettings, ConfigurationViewModel configurationViewModel, IMixPanelAnalyticsApi mixpanelAnalyticsApi)
            : base(logger) {
            Mode = LicenseMode.Unknown;
            _licensing = licensing;
            _userRegistrySettings = userRegistrySettings;
            _configurationViewModel = configurationViewModel;
            _mixpanelAnalyticsApi = mixpanelAnalyticsApi;
            // A null result means CheckStatusAsync caught a WebException, so the user sees the
            // no-connection popup instead of stale data.
            _licensing.LicenseUpdated += EventHandlerHelper.SafeEventHandler<LicenseDataEventArgs>(async (s, e) =>
            {
                var result = await CheckStatusAsync();
                if (result == null)
                {
                    MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.NoConnection));
                }
            });
        }
        public void Init(LicenseMode mode, string productName) {
            Mode = mode;
            _configurationViewModel.CurrentProductName = productName;
        }
        public async System.Threading.Tasks.Task<bool?> CheckStatusAsync() {
            try {
                // Both calls are awaited in turn; a WebException from either returns null, and any
                // other exception reaches the caller.
                var licenseData = await _licensing.CheckLicenseAsync();
                var expired = await _licensing.IsLicenseExpiredAsync();
                // share to view; every unlicensed state (None, Trial and after it) counts as Trial
                Mode = licenseData.Mode.PaidOrTrial();
                Expires = licenseData.Expires;
                IsExpired = expired;
                RaisePropertyChanged(() => IsTrialMode);
                BuyNowCommand.RaiseCanExecuteChanged();
                // This is this object's own event for its listeners, distinct from the licensing
                // service's event handled in the constructor.
                if (this.LicenseUpdated != null)
                    LicenseUpdated(this, new LicenseDataEventArgs(licenseData));
                // A null property name tells WPF bindings to re-read every property at once.
                RaisePropertyChanged(null);
                return true;
            }
            catch (System.Net.WebException ex) {
                _logger.ErrorException("Internet connection is not available", ex);
                return null;
            }
        }
        public async System.Threading.Tasks.Task<bool?> TryActivateAsync(string activationCode) {
            try {
                var licenseData = (await _licensing.ActivateAsync(activationCode));
                // The first flag is true when exactly one activation remains; for example,
                // MaxActivations 3 and Activations 2 give true.
                await _mixpanelAnalyticsApi.PublishActivatedEvent(licenseData.MaxActivations - licenseData.Activations == 1, licenseData.Mode, GenerateEncryptedActivationCodeForMixpanel(activationCode));
                return true;
            }
            catch (System.Net.WebException) {
                return null;
            }
            catch (ZALNETRO.DeviceLicenseManagement.Exceptions.LicenseException) {
                return false;
            }
        }
        private string GenerateEncryptedActivationCodeForMixpanel(string activationCode) {
            var output = new StringBuilder();
            var ik = 0;
            // The scrambling key is the integer average of the character codes of the software UID
            // read from HKCU.
            var uid = _userRegistrySettings.GetKeyValueHKCU(_userRegistrySettings.Settings.SoftwareUIDKeyName);
            if (uid != null) {
                var uidstr = uid.ToString();
                foreach (var c in uidstr) ik += (int)c;
                // For UID "AB", (65 + 66) / 2 = 65 by integer division; an empty UID string would
                // make this division throw DivideByZeroException.
                ik /= uid.ToString().Length;
            }
            else {
                // Without a stored UID, the fixed key 37 is used instead.
                ik = 37;
            }
            // Each character is XORed with the key; with key 65, 'C' (67) becomes char 2, and
            // XORing again with the same key restores the code.
            foreach (var str in activationCode) output.Append((char)(str ^ ik));
            // Base64 over the UTF-8 bytes keeps control characters produced by the XOR printable
            // in the event payload.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(output.ToString()));
        }
        /// <summary>
        /// Returns the same parameters as GetUtmLink, so discount-popup links carry identical
        /// tracking.
        /// </summary>
        public string GetUtmLinkDiscountPopup()
        {
            return this.GetUtmLink();
        }
    }
}
