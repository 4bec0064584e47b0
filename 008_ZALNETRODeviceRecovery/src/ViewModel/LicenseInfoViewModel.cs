using System;
using System.Threading.Tasks;
using ZALNETRO.DeviceLicenseManagement;
using ZALNETRO.DeviceLicenseManagement.Exceptions;
using ZALNETRO.DeviceLicenseManagement.Utils;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Utils;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel
{
    /// <summary>
    /// The recovery tool's licence state over 004's ILicensing. Every unlicensed mode (None, Invalid,
    /// Unactivated, ...) is held and reported as Trial, so each Trial gate stays closed for it.
    /// </summary>
    public class LicenseInfoViewModel : CommonViewModel, ILicenseInfoViewModel
    {
        private readonly ILicensing _licensing;
        private LicenseMode _mode = LicenseMode.Trial;

        public event EventHandler<LicenseDataEventArgs> LicenseUpdated;

        public LicenseInfoViewModel(ILogger logger, ILicensing licensing) : base(logger)
        {
            _licensing = licensing;
            // Each licence change from the service starts a fresh check, and that check raises
            // LicenseUpdated here.
            _licensing.LicenseUpdated += EventHandlerHelper.SafeEventHandler<LicenseDataEventArgs>(async (s, e) => await CheckStatusAsync());
        }

        public LicenseMode Mode
        {
            get => _mode;
            set
            {
                // The mode is stored folded to paid or Trial. The flags that depend on it are
                // raised even when Set reports no change.
                Set(() => Mode, ref _mode, value.PaidOrTrial());
                RaisePropertyChanged(() => IsTrialMode);
                RaisePropertyChanged(() => CanUpgrade);
            }
        }

        public bool IsTrialMode => Mode == LicenseMode.Trial;

        public int? AvailableSlots { get; set; }

        public bool CanUpgrade => Mode == LicenseMode.Single || Mode == LicenseMode.Multi;

        public void Init(LicenseMode mode, string productName) => Mode = mode;

        /// <summary>
        /// Returns true once checked and null when offline (that case is logged). Any other
        /// exception reaches the caller.
        /// </summary>
        public async Task<bool?> CheckStatusAsync()
        {
            try
            {
                var data = await _licensing.CheckLicenseAsync();
                Mode = data.Mode;
                // The event carries the folded Mode rather than data.Mode, so listeners see Trial
                // for every unlicensed state.
                LicenseUpdated?.Invoke(this, new LicenseDataEventArgs(new LicenseData(Mode, data.IsLifetime, data.Expires, data.Activations, data.MaxActivations)));
                return true;
            }
            catch (System.Net.WebException ex)
            {
                _logger.ErrorException("Internet connection is not available", ex);
                return null;
            }
        }

        /// <summary>
        /// Returns true when activated, null when offline and false when the code is refused. Mode
        /// is not updated here.
        /// </summary>
        public async Task<bool?> TryActivateAsync(string activationCode)
        {
            try
            {
                await _licensing.ActivateAsync(activationCode);
                return true;
            }
            catch (System.Net.WebException)
            {
                return null;
            }
            catch (LicenseException)
            {
                return false;
            }
        }

        public string GetUtmLink() => $"?utm_source=Software&utm_medium=Windows&utm_content=v{AssemblyInfo.Version}";
    }
}
