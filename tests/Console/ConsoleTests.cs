// Compiled once 021 builds (it needs ParentTab on 013 TabViewModelBase) and tests/Tests.csproj references 021: then drop this #if and its #endif.

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Xunit;
using ZALNETRO.Console.Messages;
using ZALNETRO.Console.ViewModel;
using ZALNETRO.Console.ViewModel.Popups;
using ZALNETRO.Console.ViewModel.Tabs;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using LicenseData = ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseData;

namespace Tests.Console
{
    // A service of the backend: each call answers from Answers (by method name), else with an empty result;
    // added event handlers are kept in Events.
    class Fake<T> : RealProxy
    {
        /// <summary>
        /// Answers are keyed by method name only, so overloads share one answer.
        /// </summary>
        public readonly Dictionary<string, Func<object>> Answers = new Dictionary<string, Func<object>>();
        public readonly Dictionary<string, Delegate> Events = new Dictionary<string, Delegate>();
        public Fake() : base(typeof(T)) { }
        public T Object => (T)GetTransparentProxy();

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            object result = null;
            // "add_" is four characters, so the rest is the event name. remove_ calls are not
            // recorded, so handlers stay.
            if (method.Name.StartsWith("add_"))
                Events[method.Name.Substring(4)] = Delegate.Combine(Events.TryGetValue(method.Name.Substring(4), out var d) ? d : null, (Delegate)call.Args[0]);
            else if (Answers.TryGetValue(method.Name, out var answer)) result = answer();
            else if (method.ReturnType == typeof(Task)) result = Task.CompletedTask;
            else if (method.ReturnType.IsGenericType && method.ReturnType.GetGenericTypeDefinition() == typeof(Task<>))
            {
                var type = method.ReturnType.GetGenericArguments()[0];
                // Task<T> resolves to default(T): false for Task<bool>, null for
                // Task<LicenseData>.
                result = typeof(Task).GetMethod("FromResult").MakeGenericMethod(type).Invoke(null, new[] { type.IsValueType ? Activator.CreateInstance(type) : null });
            }
            // No out or ref arguments are returned.
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }

    public class ConsoleTests
    {
        readonly Fake<ILicensingService> _licensing = new Fake<ILicensingService>();
        readonly Fake<ICallbackService> _callbacks = new Fake<ICallbackService>();
        readonly Fake<IConsoleUiConfigurationService> _config = new Fake<IConsoleUiConfigurationService>();
        readonly ConfigurationViewModel _configuration;
        readonly LicenseInfoViewModel _licence;

        /// <summary>
        /// Each tier has variations 1 and 2, with links such as "buy-Single1" and "up-Multi2".
        /// </summary>
        static StorePurchaseOption Tier(LicenseMode mode) => new StorePurchaseOption
        {
            Mode = mode,
            Variations = new[] { 1, 2 }.Select(id => new StorePurchaseOptionVariation { Id = id, BuyLink = $"buy-{mode}{id}", UpgradeLink = $"up-{mode}{id}" }).ToArray(),
        };

        public ConsoleTests()
        {
            var common = new Fake<ICommonService>().Object;
            var log = new Fake<Ninject.Extensions.Logging.ILogger>().Object;
            _config.Answers["GetStorePurchaseOptionsAsync"] = () => Task.FromResult<IEnumerable<StorePurchaseOption>>(new[] { Tier(LicenseMode.Single), Tier(LicenseMode.Multi), Tier(LicenseMode.Professional) });
            _configuration = new ConfigurationViewModel(null, _config.Object, common, _callbacks.Object);
            _licence = new LicenseInfoViewModel(log, _licensing.Object, common, _callbacks.Object, _configuration);
        }

        void LicenceAnswer(LicenseMode mode, bool lifetime) =>
            _licensing.Answers["CheckLicenseAsync"] = () => Task.FromResult(new LicenseData { Mode = mode, IsLifetime = lifetime });

        // The Store tab as the shell shows it: configuration and licence loaded, then the selections updated.
        async Task<StoreTabViewModel> Store()
        {
            // Messenger.Default is static, so registrations made by these view models outlive the
            // test.
            var store = new StoreTabViewModel(null, _licence, _configuration, new ProductComparisonViewModel(null, _configuration, new Fake<ITrackingService>().Object), new Fake<ITrackingService>().Object);
            await _configuration.Init();
            await _licence.CheckStatusAsync();
            Messenger.Default.Send(new UpdateStoreTabPurchaseOptionsMessage());
            return store;
        }

        static string LinkOpenedBy(System.Windows.Input.ICommand command)
        {
            string url = null;
            var recipient = new object();
            // A throwaway recipient is unregistered right after, so later messages from other
            // tests don't write to url.
            Messenger.Default.Register<OpenInternetLinkMessage>(recipient, m => url = m.Url);
            command.Execute(null);
            Messenger.Default.Unregister(recipient);
            return url;
        }

        [Fact]
        public async Task Store_UpgradesATimeLimitedLicenceInItsTierAndSellsTheHigherOnes()
        {
            LicenceAnswer(LicenseMode.Single, false);
            var store = await Store();
            // A time-limited Single licence upgrades within Single through the "up-" link. Multi
            // is sold through its "buy-" link, and variation 1 is used in both cases.
            Assert.True(store.ShowSingleItemUpgrade);
            Assert.False(store.ShowMultiItemUpgrade);
            Assert.Equal("up-Single1", LinkOpenedBy(store.BuyUpgradeSingleItemCommand));
            Assert.Equal("buy-Multi1", LinkOpenedBy(store.BuyUpgradeMultiItemCommand));
            Assert.True(store.BuyUpgradeProfessionalItemCommand.CanExecute(null));
        }

        [Fact]
        public async Task Store_LifetimeLicenceNeitherRebuysNorGoesDown()
        {
            LicenceAnswer(LicenseMode.Multi, true);
            var store = await Store();
            Assert.False(store.BuyUpgradeSingleItemCommand.CanExecute(null));
            Assert.False(store.BuyUpgradeMultiItemCommand.CanExecute(null));
            Assert.True(store.BuyUpgradeProfessionalItemCommand.CanExecute(null));
            // A lifetime Multi licence has nothing left to upgrade within its tier.
            Assert.Null(_licence.FindUpgradeOption());
        }

        // The shell opens the activation popup when the check leaves Mode at NotSet; every gate counts it as Trial.
        [Fact]
        public async Task NotSetAnswerAsksForActivationAndIsTrial_WhichBuysEveryTier()
        {
            LicenceAnswer(LicenseMode.NotSet, true);
            var store = await Store();
            Assert.Equal(LicenseMode.NotSet, _licence.Mode);
            Assert.True(_licence.IsTrialMode);
            Assert.False(_licence.IsLifetime);
            // A check that leaves Mode at NotSet returns false.
            Assert.False(await _licence.CheckStatusAsync());
            Assert.False(store.ShowSingleItemUpgrade);
            Assert.Equal("buy-Single1", LinkOpenedBy(store.BuyUpgradeSingleItemCommand));
        }

        [Fact]
        public async Task Licence_FaultsAndTheServiceCallback()
        {
            // A NoInternet fault makes the check return null. A LicenseError fault makes
            // activation return false. The licence stays Trial either way.
            _licensing.Answers["CheckLicenseAsync"] = () => Task.FromException<LicenseData>(new FaultException<NoInternet>(new NoInternet()));
            _licensing.Answers["ActivateAsync"] = () => Task.FromException<LicenseData>(new FaultException<LicenseError>(new LicenseError()));
            Assert.Null(await _licence.CheckStatusAsync());
            Assert.False(await _licence.TryActivateAsync("code"));
            Assert.True(_licence.IsTrialMode);

            ((EventHandler<LicenseUpdatedEventArgs>)_callbacks.Events["LicenseUpdated"])(null, new LicenseUpdatedEventArgs(new LicenseData { Mode = LicenseMode.Professional, IsLifetime = true }));
            Assert.Equal(LicenseMode.Professional, _licence.Mode);
            Assert.True(_licence.IsLifetime);
        }

        [Fact]
        public async Task UpdatePopup_WithoutAVersionAsksForInternetAndCloses()
        {
            // An empty VersionInfo is treated as no connection.
            _config.Answers["CheckForUpdatedVersionAsync"] = () => Task.FromResult(new VersionInfo());
            var popup = new UpdatePopupViewModel(null, _licence, _config.Object);
            GlobalOpenPopupMessage.PopupType? sent = null;
            var recipient = new object();
            Messenger.Default.Register<GlobalOpenPopupMessage>(recipient, m => sent = m.Type);
            // OnViewLoaded is non-public on CommonViewModel, so it is invoked by reflection and
            // its Task awaited.
            await (Task)typeof(CommonViewModel).GetMethod("OnViewLoaded", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(popup, null);
            Messenger.Default.Unregister(recipient);
            Assert.Equal(GlobalOpenPopupMessage.PopupType.NoConnection, sent);
            Assert.False(popup.DialogResult);
            Assert.False(popup.IsNewVersionAvailable);
        }

        [Fact]
        public void CompatibilityState_FromTheFeaturesOfTheItem()
        {
            // One element when any is true, else an empty array.
            string[] Some(bool any) => any ? new[] { "x" } : new string[0];
            CompatibilityItem Item(bool recover, bool retrieve, bool restore, bool export) => new CompatibilityItem
            {
                RecoveryCompatibilities = Some(recover), RetrieveCompatibilities = Some(retrieve),
                RestoreCompatibilities = Some(restore), ExportCompatibilities = Some(export),
            };
            var state = new CompatibilityStateViewModel(null) { CompatibilityItem = Item(true, true, true, true) };
            Assert.Equal(CompatibilityType.Compatible, state.CompatibilityType);
            // Recover and export without retrieve and restore count as partial, and restoring back
            // is unavailable.
            state.CompatibilityItem = Item(true, false, false, true);
            Assert.Equal(CompatibilityType.PartiallyCompatible, state.CompatibilityType);
            Assert.False(state.IsRestoreBackAvailable);
            state.CompatibilityItem = Item(false, false, false, false);
            Assert.Equal(CompatibilityType.Incompatible, state.CompatibilityType);
            state.CompatibilityItem = Item(true, true, true, true);
            // Reset gives Incompatible even though the last item was fully compatible.
            state.Reset();
            Assert.Equal(CompatibilityType.Incompatible, state.CompatibilityType);
        }
    }
}

