using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ninject;
using Ninject.Extensions.Logging.Log4net;
using Xunit;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.Infrastructure.Exceptions;
using ZALNETRO.XMLConfigurator;
using ZALNETRO.XMLConfigurator.DIModules;
using ZALNETRO.XMLConfigurator.iTunes;
using ZALNETRO.XMLConfigurator.Models;

namespace Tests.Config
{
    /// <summary>
    /// Tests that change the process-wide appSettings share this collection, so xUnit runs them one
    /// after another.
    /// </summary>
    [Collection("AppSettings")]
    public class ConfigurationTests : IDisposable
    {
        readonly LocalServer _server = new LocalServer();
        /// <summary>
        /// xUnit creates a new instance per test, so each test gets its own empty temp folder.
        /// </summary>
        readonly DirectoryInfo _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));

        public void Dispose() { _server.Dispose(); _folder.Delete(true); }

        /// <summary>A file shipped beside 020's code, its links pointed at the given host.</summary>
        internal static string Shipped(string name, string host) =>
            File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name)).Replace("http://localhost/", host);

        internal static IKernel Kernel()
        {
            // Settings are written before the kernel is built and anything is resolved.
            LocalServer.SetAppSetting("ProjectName", "Recovery");
            return new StandardKernel(new NinjectSettings(), new Log4NetModule(), new XMLConfiguratorModule());
        }

        internal static IConfigurationProvider Provider(string configUrl, DirectoryInfo folder)
        {
            // {0} in the URL takes the culture part of the file name, as in config_en_US.xml.
            LocalServer.SetAppSetting("configurl", configUrl);
            var provider = Kernel().Get<IConfigurationProvider>();
            provider.Init(folder);
            return provider;
        }

        /// <summary>
        /// Only en_US and en_IN are served. fr-FR must fall back to en_US, and hi-IN to en_IN,
        /// whose question carries the " IN" suffix.
        /// </summary>
        [Theory]
        [InlineData("fr-FR", "Question")]
        [InlineData("hi-IN", "Question IN")]
        public async Task LoadsConfigForCultureOrFallbackAndReadsIt(string culture, string question)
        {
            var config = Shipped("config.xml", _server.Base);
            _server.Files["/config_en_US.xml"] = config;
            _server.Files["/config_en_IN.xml"] = config.Replace("Question", "Question IN");
            // Served for the iOS signatures file. The copy saved in the folder must match it byte
            // for byte.
            _server.Files["/sigios.xml"] = "<sig/>";
            var provider = Provider(_server.Base + "config_{0}.xml", _folder);

            provider.LoadConfiguration(new CultureInfo(culture));

            Assert.Equal(question, (await provider.GetSupportFaqsAsync()).Single().Question);
            Assert.Equal("<sig/>", File.ReadAllText(provider.IosSignatures.FullName));
            Assert.Equal(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "querys.xml")), File.ReadAllText(provider.QueryFile.FullName));
            var home = (await provider.GetHomeLinksAsync()).Single();
            Assert.Equal((HomeLinkType.Facebook, _server.Base + "fb"), (home.Type, home.Link));
            Assert.Equal(SupportLinkType.LiveChat, (await provider.GetSupportLinksAsync()).Single().Type);
            Assert.Equal(StoreLinkType.Compatibility, (await provider.GetStoreLinksAsync()).Single().Type);
            var option = (await provider.GetStorePurchaseOptionsAsync()).Single();
            Assert.Equal(LicenseMode.Single, option.Mode);
            // The description's lines come back joined with Environment.NewLine.
            Assert.Equal("Line 1" + Environment.NewLine + "Line 2", option.Description);
            Assert.Equal(_server.Base + "buy", option.Variations.Single().BuyLink);
        }

        [Fact]
        public async Task WithoutInternetThrowsAfterLoadingCachedConfig()
        {
            _server.Files["/config_en_US.xml"] = Shipped("config.xml", _server.Base);
            // The first load leaves a cached copy in _folder. A second provider on the same folder
            // then sees no server files.
            Provider(_server.Base + "config_{0}.xml", _folder).LoadConfiguration(new CultureInfo("en-US"));
            _server.Files.Clear();
            var offline = Provider(_server.Base + "config_{0}.xml", _folder);

            // Loading offline throws, yet the cached configuration is still readable afterwards.
            Assert.Throws<NoInternetException>(() => offline.LoadConfiguration(new CultureInfo("en-US")));
            Assert.Equal(SettingLinkType.BuyLink, (await offline.GetSettingLinksAsync()).Single().Type);
        }

        [Fact]
        public async Task ConfigWithoutTabsLoadsAndGivesNoLinks()
        {
            // A configuration with no tabs. The link getters return null rather than an empty
            // list.
            _server.Files["/c.xml"] = "<configuration><essentials/></configuration>";
            var provider = Provider(_server.Base + "c.xml", _folder);

            provider.LoadConfiguration(new CultureInfo("en-US"));

            Assert.NotNull(provider.Configuration);
            Assert.Null(await provider.GetHomeLinksAsync());
            Assert.Null(await provider.GetStorePurchaseOptionsAsync());
        }

        [Fact]
        public async Task LoadsShippedItunesConfigurationFromFileUrl()
        {
            LocalServer.SetAppSetting("ItunesConfigurl", new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "iTunesConfiguration.xml")).AbsoluteUri);
            var provider = Kernel().Get<IItunesConfigurationProvider>();
            provider.Init(_folder);

            await provider.LoadItunesConfigurationAsync();

            Assert.Equal("3.0.0.10", provider.ITunesConfiguration.Lastversions.Lastversion.Single(x => x.Key == "Bonjour").Text);
        }
    }
}
