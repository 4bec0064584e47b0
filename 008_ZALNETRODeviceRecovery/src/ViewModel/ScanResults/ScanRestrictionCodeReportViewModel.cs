using ED.Shared.Data;
using ED.Shared.ScanItems.Base;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.ScanResults
{
    /// <summary>The restriction (Screen Time) passcode, the item type of its results node.</summary>
    public class RestrictionCode : BasicData
    {
    }

    /// <summary>
    /// Results node of the restriction passcode found by a scan; export and print take PinCode when
    /// the node is checked. Report nodes keep their filters when left.
    /// </summary>
    public class ScanRestrictionCodeReportViewModel : ScanItemsViewModelBase
    {
        private string _pinCode;

        public ScanRestrictionCodeReportViewModel(ILogger logger) : base(logger)
        {
            Type = typeof(RestrictionCode);
        }

        public string PinCode
        {
            get => _pinCode;
            set => Set(() => PinCode, ref _pinCode, value);
        }
    }
}
