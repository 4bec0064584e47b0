using System.Collections.Generic;
using System.Threading.Tasks;
using Ninject.Extensions.Logging.Log4net;
using Xunit;
using ZALNETRO.DeviceRecovery.Infrastructure;
using ZALNETRO.DeviceRecovery.ViewModel;
using ZALNETRO.DeviceRecovery.ViewModel.ExportRestore;
using ZALNETRO.DeviceRecovery.ViewModel.ScanResults;
using ZALNETRO.Enums;
using ZALNETRO.RecoveryLib;
using ZALNETRO.RecoveryLib.Data;
using ZALNETRO.RestoreLib;

namespace Tests.Restore
{
    public class RestoreDataProviderTests
    {
        [Fact]
        public async Task WithoutDeviceTheRestoreIsRefused()
        {
            var logger = new Log4NetLogger(GetType());
            var provider = new RestoreDataProvider(logger, new RecoveryDataProvider(logger));
            var scan = new ScanDescription { DeviceType = DeviceType.Iphone, DeviceId = "0000" };
            Assert.False(await provider.CheckRecoveryAppInstalledAsync(DeviceType.Iphone, "0000"));
            Assert.False(await provider.CheckRecoveryAppInstalledAsync(DeviceType.Android, "0000"));
            Assert.False(await provider.RestoreContactsAsync(scan, new List<long> { 1 }));
            Assert.False(await provider.RestoreConversationsAsync(scan, new List<long> { 1 }));
        }
    
        sealed class Recorder : IRestoreDataProvider
        {
            public readonly List<string> Calls = new List<string>();
            Task<bool> Call(string name) { Calls.Add(name); return Task.FromResult(true); }
            public void InitDeveloperMode(bool developerMode) { }
            public Task<bool> CheckRecoveryAppInstalledAsync(DeviceType deviceType, string udid) => Call("installed?");
            public Task<bool> RestoreConversationsAsync(ScanDescription s, List<long> ids) => Call("messages");
            public Task<bool> RestoreWhatsappConversationsAsync(ScanDescription s, List<long> ids) => Call("whatsapp");
            public Task<bool> RestoreContactsAsync(ScanDescription s, List<long> ids) => Call("contacts");
            public Task<bool> RestoreNotesAsync(ScanDescription s, List<long> ids) => Call("notes");
            public Task<bool> RestoreCallsAsync(ScanDescription s, List<long> ids) => Call("calls");
            public Task<bool> RestoreEventsAsync(ScanDescription s, List<long> ids) => Call("events");
        }

        [Fact]
        public async Task NothingToRestoreCompletesWithoutStayingBusy()
        {
            var logger = new Log4NetLogger(GetType());
            var provider = new Recorder();
            var restore = new RestorePopupViewModel(logger, provider, new RecoveryStateViewModel(logger), null, null, null, null)
            {
                ScanResults = new ScanResultsViewModel(logger, null, null, null, null, null),
                RestoreDataTypes = ExportRestoreDataTypes.All
            };
            await restore.ExecuteRestore();
            Assert.False(restore.IsOperationBusy);
            Assert.Equal(RestoreSteps.Completion, restore.CurrentStep);
            Assert.False(restore.HasOperationSucceeded);
            Assert.Empty(provider.Calls);
        }
    }
}
