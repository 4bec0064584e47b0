using System;
using System.Globalization;
using System.Reflection;
using System.ServiceModel;
using System.Threading.Tasks;
using Ninject;
using Ninject.Extensions.Logging.Log4net;
using Xunit;
using ZALNETRO.Enums;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.DIModules;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;

namespace Tests.Wcf
{
    // Mono's net.tcp client leaves a TransactionScope open on the thread that opens it, which would enlist later tests' SQLite
    // connections: this collection runs after the parallel ones, so no other test runs on its threads.
    [CollectionDefinition(nameof(RecoveryServiceTests), DisableParallelization = true)]
    public class RecoveryServiceCollection { }

    // The Console's services as its Bootstrap binds them, on the client endpoints of the test config, against the backend
    // stand-in hosted here on net.tcp. One class: both tests listen on the same ports.
    [Collection(nameof(RecoveryServiceTests))]
    public class RecoveryServiceTests
    {
        // Mono finds a configured contract by scanning the types of every loaded assembly, and fails once on each WPF one
        // (not loadable here) before it reaches 026: look one up until it is found.
        static RecoveryServiceTests()
        {
            for (var i = 0; i < 20; i++)
                try { new ChannelFactory<ILicensing>("*"); return; }
                catch (ReflectionTypeLoadException) { }
        }

        private static StandardKernel Console() => new StandardKernel(new NinjectSettings(), new Log4NetModule(), new WcfClientModule());

        [Fact]
        public async Task ConsoleServices_GetAnswersTheirScreensUse_AndActivationIsRefusedTyped()
        {
            using (var host = new ServiceHost(new RecoveryService.PlainRecoveryService()))
            {
                host.Open();
                var console = Console();
                var config = console.Get<IConsoleUiConfigurationService>();
                var licensing = console.Get<ILicensingService>();

                await config.LoadConfigurationAsync(new CultureInfo("en-US"));
                Assert.Empty(await config.GetStorePurchaseOptionsAsync());
                Assert.NotNull((await config.GetDefinitionsUpdateDateAsync()).Version);
                Assert.Equal("http://localhost/about", (await config.GetEssentialsLinksAsync()).AboutSoftwareLink);
                Assert.Empty(await console.Get<IRecoverySourcesService>().ListSavedScansAsync(DeviceType.Iphone, BackupSource.FromApp));
                await console.Get<ITrackingService>().PublishGUIEvent(ApplicationNames.Console, "Home", "Buy", "clicked");
                Assert.Equal(LicenseMode.NotSet, (await licensing.CheckLicenseAsync()).Mode);
                await Assert.ThrowsAsync<FaultException<LicenseError>>(() => licensing.ActivateAsync("KEY-0001"));
            }
        }

        [Fact]
        public async Task SecondConsole_BringsUpTheFirstThroughItsCallback()
        {
            using (var host = new ServiceHost(new RecoveryService.PlainRecoveryService()))
            {
                host.Open();
                var first = Console();
                var shown = new TaskCompletionSource<bool>();
                first.Get<ICallbackService>().ConsoleVisibilityRequested += (s, e) => shown.TrySetResult(e.IsVisible);
                await first.Get<ICommonService>().RegisterForCallbackAsync(CallbackType.ConsoleVisibility);

                var second = Console().Get<ICommonService>();
                Assert.True(await second.PingAsync());
                await second.RequestConsoleChangeVisibility(true);
                Assert.Same(shown.Task, await Task.WhenAny(shown.Task, Task.Delay(TimeSpan.FromSeconds(10))));
                Assert.True(await shown.Task);
            }
        }
    }
}
