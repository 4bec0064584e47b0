using System;
using System.IO;
using System.Threading.Tasks;
using Ninject;
using Ninject.Extensions.Logging.Log4net;
using Xunit;
using ZALNETRO.Updater;
using ZALNETRO.Updater.CompatibilityDb;
using ZALNETRO.Updater.DIModules;
using ZALNETRO.Updater.Models;
using ZALNETRO.Utils;

namespace Tests.Config
{
    /// <summary>
    /// Resolving the service reads appSettings, which other test classes in this collection change.
    /// </summary>
    [Collection("AppSettings")]
    public class UpdateTests : IDisposable
    {
        readonly LocalServer _server = new LocalServer();

        public void Dispose() => _server.Dispose();

        /// <summary>
        /// Each service comes from a fresh kernel. The version file is served before Init is given
        /// its URL.
        /// </summary>
        IUpdateService Service(string versionJson)
        {
            _server.Files["/version.json"] = versionJson;
            var service = new StandardKernel(new NinjectSettings(), new Log4NetModule(), new UpdaterModule()).Get<IUpdateService>();
            service.Init(_server.Base + "version.json", null);
            return service;
        }

        [Theory]
        [InlineData(1, true)]
        [InlineData(0, false)]
        public async Task RaisesUpdateAvailableOnlyForNewerVersion(int step, bool raised)
        {
            var current = AssemblyInfo.Version;
            var served = new Version(current.Major + step, current.Minor, current.Build, current.Revision);
            var service = Service($"{{\"Version\":\"{served}\",\"DownloadLink\":\"{_server.Base}setup.exe\"}}");
            VersionInfo got = null;
            var checks = 0;
            // The handler completes e.TCS to answer the event, and counts every time it is raised.
            service.AppUpdateAvailable += (s, e) => { got = e.VersionInfo; checks++; e.TCS.SetResult(true); };

            // The start's check and two more (the Settings popup's) in one process: each reaches the server.
            for (var i = 0; i < 3; i++)
            {
                var check = service.CheckForUpdates();
                // WhenAny returns the check only if it finished within 10 s, so a hung check fails
                // the test instead of blocking it.
                Assert.Same(check, await Task.WhenAny(check, Task.Delay(10000)));
            }

            Assert.Equal(raised ? 3 : 0, checks);
            if (raised) Assert.Equal((served, new Uri(_server.Base + "setup.exe")), (got.Version, got.DownloadLink));
        }

        /// <summary>
        /// A version with no link, an unparsable version, and non-JSON. Each must end the check
        /// without throwing.
        /// </summary>
        [Theory]
        [InlineData("{\"Version\":\"999.0\"}")]
        [InlineData("{\"Version\":\"not a version\"}")]
        [InlineData("<html>")]
        public async Task UnansweredOrBadVersionFileEndsCheck(string versionJson)
        {
            var check = Service(versionJson).CheckForUpdates();

            Assert.Same(check, await Task.WhenAny(check, Task.Delay(10000)));
            await check;
        }

        [Fact]
        public async Task ChecksAndDownloadsCompatibilityDb()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            _server.Files["/config.xml"] = ConfigurationTests.Shipped("config.xml", _server.Base);
            // FileSize 3 matches the three bytes of "abc" served below.
            _server.Files["/compatibility-version.json"] = $"{{\"Version\":\"2\",\"DownloadLink\":\"{_server.Base}db\",\"FileSize\":3}}";
            _server.Files["/db"] = "abc";
            var config = ConfigurationTests.Provider(_server.Base + "config.xml", folder);
            config.LoadConfiguration(new System.Globalization.CultureInfo("en-US"));
            folder.Delete(true);
            var service = new CompatibilityDbUpdateService(new Log4NetLogger(typeof(CompatibilityDbUpdateService)), config);
            var downloaded = new TaskCompletionSource<string>();
            // The event gives a folder and a file name. Their combination is the downloaded file.
            service.CompatibilityDbSuccessfullyDownloaded += (s, e) => downloaded.SetResult(Path.Combine(e.DbPath, e.DbFilename));

            var info = service.CheckForCompatibilityUpdatedVersion();
            service.DownloadCompatibilityDb(new Uri(info.DownloadLink));

            Assert.Equal(("2", 3L), (info.Version, info.FileSize));
            Assert.Same(downloaded.Task, await Task.WhenAny(downloaded.Task, Task.Delay(10000)));
            Assert.Equal("abc", File.ReadAllText(await downloaded.Task));
            // A JSON null version file gives a null result.
            _server.Files["/compatibility-version.json"] = "null";
            Assert.Null(service.CheckForCompatibilityUpdatedVersion());
        }
    }
}
