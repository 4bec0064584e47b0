using System;
using System.Threading.Tasks;
using ZALNETRO.DeviceLicenseManagement.Utils;
using ZALNETRO.Infrastructure.Data;

namespace ZALNETRO.MVVM.ViewModel
{
    /// <summary>
    /// The licence state the views and gates read. CheckStatusAsync/TryActivateAsync: true on
    /// success, false when refused, null without a connection.
    /// </summary>
    public interface ILicenseInfoViewModel
    {
        event EventHandler<LicenseDataEventArgs> LicenseUpdated;
        LicenseMode Mode { get; set; }
        bool IsTrialMode { get; }
        int? AvailableSlots { get; set; }
        bool CanUpgrade { get; }
        void Init(LicenseMode mode, string productName);
        Task<bool?> CheckStatusAsync();
        Task<bool?> TryActivateAsync(string activationCode);
        string GetUtmLink();
    }
}
