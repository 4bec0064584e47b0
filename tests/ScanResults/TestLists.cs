using System;
using System.Threading.Tasks;
using ED.Shared.ScanItems.Base;
using ZALNETRO.DeviceLicenseManagement.Utils;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.MVVM.ViewModel;

namespace Tests.ScanResults
{
    /// <summary>
    /// None of these members does anything. The event drops subscribers, and the Task methods
    /// return null rather than a task, so nothing may await them.
    /// </summary>
    sealed class Licence : ILicenseInfoViewModel
    {
        public event EventHandler<LicenseDataEventArgs> LicenseUpdated { add { } remove { } }
        public LicenseMode Mode { get; set; }
        public bool IsTrialMode { get; set; }
        public int? AvailableSlots { get; set; }
        public bool CanUpgrade => false;
        public void Init(LicenseMode mode, string productName) { }
        public Task<bool?> CheckStatusAsync() => null;
        public Task<bool?> TryActivateAsync(string activationCode) => null;
        public string GetUtmLink() => null;
    }

    /// <summary>A results list whose publishing (Filter, through the WPF dispatcher) is left out.</summary>
    class TestList : ScanItemsViewModel
    {
        /// <summary>
        /// Tests vary only the item type and header. The flag and nulls are the same for every
        /// list.
        /// </summary>
        public TestList(Type type, string header = "Items") : base(null, new Licence(), type, false, header, null) { }
        protected override void Filter() { }
    }
}
