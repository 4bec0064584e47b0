using System;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Utils;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using Ninject.Extensions.Logging;
using LicenseData = ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseData;

namespace ZALNETRO.Console.ViewModel
{
    /// <summary>
    /// The Console's licence, as the service's licensing contract and LicenseUpdated callback report it.
    /// Mode is the service's answer; IsTrialMode counts every unlicensed one (None, Invalid, NotSet, ..., no answer) as Trial.
    /// CheckStatusAsync/TryActivateAsync: true for a paid licence, false otherwise, null without Internet.
    /// </summary>
    public class LicenseInfoViewModel : CommonViewModel
    {
        private readonly ILicensingService _licensingService;
        private readonly ICommonService _commonService;
        private readonly ConfigurationViewModel _configurationViewModel;
        private LicenseMode _mode = LicenseMode.Trial;
        private bool _isLifetime;

        public LicenseInfoViewModel(ILogger logger, ILicensingService licensingService, ICommonService commonService,
            ICallbackService callbackService, ConfigurationViewModel configurationViewModel) : base(logger)
        {
            _licensingService = licensingService;
            _commonService = commonService;
            _configurationViewModel = configurationViewModel;
            callbackService.LicenseUpdated += EventHandlerHelper.SafeEventHandler<LicenseUpdatedEventArgs>((s, e) => Update(e.License));
        }

        public event EventHandler<LicenseUpdatedEventArgs> LicenseUpdated;

        public LicenseMode Mode
        {
            get { return _mode; }
            set
            {
                Set(() => Mode, ref _mode, value);
                RaisePropertyChanged(() => IsTrialMode);
            }
        }

        public bool IsTrialMode => Mode.PaidOrTrial() == LicenseMode.Trial;

        public bool IsLifetime
        {
            get { return _isLifetime; }
            set { Set(() => IsLifetime, ref _isLifetime, value); }
        }

        /// <summary>Shows the stored licence until the service answers, and asks for its licence callbacks.</summary>
        public async Task Init(LicenseMode mode, bool isLifetime)
        {
            Mode = mode;
            IsLifetime = !IsTrialMode && isLifetime;
            await _commonService.RegisterForCallbackAsync(CallbackType.LicenseUpdated);
        }

        public async Task<bool?> CheckStatusAsync()
        {
            try
            {
                Update(await _licensingService.CheckLicenseAsync());
                return !IsTrialMode;
            }
            catch (FaultException<NoInternet> e)
            {
                _logger.WarnException("No Internet while checking the licence.", e);
                return null;
            }
        }

        public async Task<bool?> TryActivateAsync(string activationCode)
        {
            try
            {
                Update(await _licensingService.ActivateAsync(activationCode));
                return !IsTrialMode;
            }
            catch (FaultException<NoInternet>)
            {
                return null;
            }
            catch (FaultException<LicenseError> e)
            {
                _logger.WarnException("Activation refused.", e);
                return false;
            }
        }

        /// <summary>
        /// What a time-limited paid licence upgrades to: variation 1 of its own tier (the one the Store lets
        /// it buy again); none for Trial or a lifetime licence.
        /// </summary>
        public StorePurchaseOptionVariation FindUpgradeOption()
        {
            if (IsTrialMode || IsLifetime) return null;
            return _configurationViewModel.StorePurchaseOptions?.FirstOrDefault(o => o.Mode == Mode)?.Variations?.FirstOrDefault(v => v.Id == 1);
        }

        private void Update(LicenseData license)
        {
            license = license ?? new LicenseData();
            license.IsLifetime &= license.Mode.PaidOrTrial() != LicenseMode.Trial;
            Mode = license.Mode;
            IsLifetime = license.IsLifetime;
            LicenseUpdated?.Invoke(this, new LicenseUpdatedEventArgs(license));
        }
    }
}
