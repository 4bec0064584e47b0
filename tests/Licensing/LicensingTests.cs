using System;
using System.Configuration;
using System.Net;
using System.Threading.Tasks;
using LicenseServer;
using Microsoft.Win32;
using Ninject;
using Ninject.Extensions.Logging.Log4net;
using Xunit;
using ZALNETRO.DeviceLicenseManagement;
using ZALNETRO.DeviceLicenseManagement.DIModules;
using ZALNETRO.DeviceLicenseManagement.Exceptions;
using ZALNETRO.DeviceLicenseManagement.Utils.EnigmaEraser;
using ZALNETRO.DeviceLicenseManagement.Utils.EnigmaRecovery;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.Infrastructure.Interfaces;
using ZALNETRO.Infrastructure.Settings;
using ZALNETRO.Infrastructure.Settings.EnigmaRecovery;
using ZALNETRO.Tracking.DIModules;
using ZALNETRO.Utils;
using LicensingService = ZALNETRO.DeviceLicenseManagement.Licensing;

namespace Tests.Licensing
{
    // One class, so tests never run in parallel: the stand-in listens on the one configured LicenseServerUrl.
    public class LicensingTests : IDisposable
    {
        private const string MachineId = "test-machine";
        /// <summary>
        /// Each test instance gets its own key under HKCU, so no test sees another's record.
        /// Dispose removes the whole tree.
        /// </summary>
        private readonly string _key = @"SOFTWARE\ZALNETRO.Tests\" + Guid.NewGuid().ToString("N");

        /// <summary>
        /// With false, a key that was never created raises no error, as in tests that store
        /// nothing.
        /// </summary>
        public void Dispose() => Registry.CurrentUser.DeleteSubKeyTree(_key, false);

        private IActivation Init(IActivation activation) { activation.Init(_key, MachineId); return activation; }
        private IActivation Recovery() => Init(new EddActivationRecoveryProductUtils(new Log4NetLogger(GetType())));
        private IActivation Eraser() => Init(new EddActivationEraserProductUtils(new Log4NetLogger(GetType())));
        private static RefusingLicenseServer Server() => new RefusingLicenseServer(ConfigurationManager.AppSettings["LicenseServerUrl"]);
        /// <summary>
        /// Null both when the key is missing and when it has no "data" value.
        /// </summary>
        private object StoredRecord => Registry.CurrentUser.OpenSubKey(_key)?.GetValue("data");

        /// <summary>
        /// The record is one encrypted string of '*'-separated fields: product name, key, machine
        /// id and user name. The tests below vary only the last two.
        /// </summary>
        private void Store(string machineId, string userName) =>
            Registry.CurrentUser.CreateSubKey(_key).SetValue("data", CryptorEngine.Encrypt($"Enigma Recovery - Single (1 year)*KEY-0001*{machineId}*{userName}", true));

        [Theory, InlineData(true), InlineData(false)]
        public async Task ActivationIsRefusedAndNothingIsStored(bool recovery)
        {
            // The refusing server must be listening before ActivateAsync, and it stops when
            // disposed.
            using (Server())
            {
                var licensing = new LicensingService(recovery ? Recovery() : Eraser());
                var updated = false;
                licensing.LicenseUpdated += (s, e) => updated = true;
                // A refused activation throws LicenseException. The two asserts after it check
                // that it neither raised LicenseUpdated nor wrote a record.
                await Assert.ThrowsAsync<LicenseException>(() => licensing.ActivateAsync("KEY-0001"));
                Assert.False(updated);
                Assert.Null(StoredRecord);
            }
        }

        [Fact]
        public void CheckWithoutOwnRecordIsUnlicensed()
        {
            var recovery = Recovery();
            Assert.Equal(LicenseMode.None, recovery.CheckLicense().Mode);
            // A record for another machine reads as no licence, and it also resets LicenseData
            // that was set beforehand to None.
            Store("other-machine", Environment.UserName);
            recovery.LicenseData = new LicenseData(LicenseMode.Professional);
            Assert.Equal(LicenseMode.None, recovery.CheckLicense().Mode);
            Assert.Equal(LicenseMode.None, recovery.LicenseData.Mode);
            // A record of this machine under another user name is Invalid, not None.
            Store(MachineId, "other-user");
            Assert.Equal(LicenseMode.Invalid, Eraser().CheckLicense().Mode);
        }

        [Theory, InlineData(true), InlineData(false)]
        public void StoredKeyIsRefusedByServer(bool recovery)
        {
            Store(MachineId, Environment.UserName);
            var activation = recovery ? Recovery() : Eraser();
            using (Server())
            {
                // Against a refusing server the two products differ: recovery reports None and
                // eraser reports Invalid. Neither counts as expired, and neither offers slots or
                // devices.
                Assert.Equal(recovery ? LicenseMode.None : LicenseMode.Invalid, activation.CheckLicense().Mode);
                Assert.False(activation.IsLicenseExpired());
                Assert.Equal(0, activation.GetSlotAvailableNumber());
                Assert.False(activation.IsDeviceRegistered("device-1"));
                Assert.False(activation.RegisterDevice("device-1"));
            }
        }

        [Fact]
        public void WithoutServerActivationAndSlotsTakeNoConnectionPath()
        {
            var recovery = Recovery();
            // With no server listening, these calls let the WebException through instead of
            // reporting a failed result. CheckLicense at the end still answers None.
            Assert.Throws<WebException>(() => recovery.ActivateSoftware("KEY-0001"));
            Assert.Null(StoredRecord);
            Store(MachineId, Environment.UserName);
            Assert.Throws<WebException>(() => recovery.GetSlotAvailableNumber());
            Assert.Throws<WebException>(() => recovery.RegisterDevice("device-1"));
            Assert.Equal(LicenseMode.None, recovery.CheckLicense().Mode);
        }

        private class TestRegistrySettings : EnigmaRecoveryRegistrySettings
        {
            private readonly string _key;
            public TestRegistrySettings(string key) { _key = key; }
            public override string RegistryKey => _key;
        }

        [Fact]
        public async Task BindingInitsActivationWithRegistryKeyAndMachineId()
        {
            var kernel = new StandardKernel(new NinjectSettings(), new Log4NetModule(), new DeviceLicenseManagementModule(), new MixpanelTrackingModule());
            // Rebinding the registry settings points the kernel-built activation at the test key.
            kernel.Bind<IRegistrySettings<EnigmaRecoveryRegistrySettings>>().ToMethod(c => new TestRegistrySettings(_key));
            // The binding inits with the real machine id, so the record must carry it to be read
            // as this machine's.
            Store(SoftwareUniqueIDUtils.GetMachineDistinctID(), Environment.UserName);
            using (var server = Server())
            {
                Assert.Equal(LicenseMode.None, (await kernel.Get<ILicensing>().CheckLicenseAsync()).Mode);
                // only a record of the bound machine id and user goes on to the server
                Assert.Equal(new[] { "check_license" }, server.Actions);
            }
        }
    }
}
