using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Ninject.Extensions.Logging.Log4net;
using Xunit;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.Infrastructure.Settings;
using ZALNETRO.Infrastructure.Settings.EnigmaRecovery;
using ZALNETRO.Utils;

namespace Tests.Foundation
{
    public class SoftwareSettingsTests : IDisposable
    {
        readonly DirectoryInfo _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid()));

        public void Dispose() => _dir.Delete(true);

        SoftwareSettings<EnigmaRecoverySettings> Open()
        {
            var s = new SoftwareSettings<EnigmaRecoverySettings>(new Log4NetLogger(typeof(SoftwareSettingsTests)));
            s.Init(_dir);
            return s;
        }

        [Fact]
        public void SavedSettingsAreReadBack()
        {
            var s = Open();
            Assert.Equal(LicenseMode.Trial, s.Settings.CL);
            s.Settings.CL = LicenseMode.Single;
            s.Settings.IsIncrementalBackupActivated = true;
            s.Save();

            var again = Open();
            Assert.Equal(LicenseMode.Single, again.Settings.CL);
            Assert.True(again.Settings.IsIncrementalBackupActivated);
            Assert.Single(_dir.GetFiles());
        }

        [Fact]
        public void UpgradeCarriesOlderVersionValuesButKeepsNewOnes()
        {
            // An older version's file that lacks IsIncrementalBackupActivated.
            var old = new Settings().LoadDefaults();
            old.CheckUpdate = false;
            old.CL = LicenseMode.Multi;
            File.WriteAllText(Path.Combine(_dir.FullName, "EnigmaSettings_0.9.0.0"), CryptorEngine.Encrypt(JsonConvert.SerializeObject(old), true));

            var s = Open();
            s.Settings.IsIncrementalBackupActivated = true;
            s.Upgrade();

            Assert.False(s.Settings.CheckUpdate);
            Assert.Equal(LicenseMode.Multi, s.Settings.CL);
            Assert.True(s.Settings.IsIncrementalBackupActivated);
            Assert.Equal(s.UserSettingsPreferredName, _dir.GetFiles().Single().Name);
            Assert.Equal(LicenseMode.Multi, Open().Settings.CL);
        }

        [Fact]
        public void CorruptFileIsReplacedByDefaults()
        {
            var name = Open().UserSettingsPreferredName;
            File.WriteAllText(Path.Combine(_dir.FullName, name), "not encrypted");
            var s = Open();
            Assert.Equal(LicenseMode.Trial, s.Settings.CL);
            Assert.True(s.Settings.CheckUpdate);
        }

        [Fact]
        public void OnlyNamedPaidModesStayAndEveryOtherValueCountsAsTrial()
        {
            Assert.Equal(LicenseMode.Multi, LicenseMode.Multi.PaidOrTrial());
            Assert.Equal(LicenseMode.Trial, LicenseMode.Trial.PaidOrTrial());
            Assert.Equal(LicenseMode.Trial, LicenseMode.NotSet.PaidOrTrial());
            Assert.Equal(LicenseMode.Trial, ((LicenseMode)(-1)).PaidOrTrial());
            Assert.Equal(LicenseMode.Trial, ((LicenseMode)3).PaidOrTrial());
        }
    }
}
