using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Ninject.Extensions.Logging.Log4net;
using Xunit;
using ZALNETRO.DeviceLicenseManagement;
using ZALNETRO.DeviceLicenseManagement.Exceptions;
using ZALNETRO.DeviceLicenseManagement.Utils;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.Infrastructure.Data;

namespace Tests.DeviceRecovery
{
    public class DeviceRecoveryTests
    {
        // The licence check's answers, as 004 gives them.
        sealed class Licensing : ILicensing
        {
            public Func<LicenseData> Answer;
            public event EventHandler<LicenseDataEventArgs> LicenseUpdated { add { } remove { } }
            public Task<LicenseData> CheckLicenseAsync() => Task.Run(Answer);
            public Task<bool> IsLicenseExpiredAsync() => Task.FromResult(false);
            public Task<int?> GetSlotAvailableNumberAsync() => Task.FromResult<int?>(null);
            public Task<LicenseData> ActivateAsync(string activationCode) => Task.Run(Answer);
            public Task<bool> RegisterDeviceAsync(string serialnumber) => Task.FromResult(false);
            public Task<bool> IsDeviceRegisteredAsync(string serialnumber) => Task.FromResult(false);
        }

        class Step : TabStepViewModelBase
        {
            public readonly string Name;
            public Step(string name, bool visible = true) : base(null) { Name = name; IsStepVisible = visible; Title = name; }
            public override string StepName => Name;
            public override string StepTitle => Name;
        }

        // The tab moves only between steps of different classes.
        sealed class OtherStep : Step
        {
            public OtherStep(string name) : base(name) { }
        }

        sealed class Tab : TabWithStepsViewModelBase
        {
            public Tab(params Step[] steps) : base(null) { Steps.AddRange(steps); steps.ToList().ForEach(s => s.ParentTab = this); }
            public override string TabViewModelTitle { get; set; }
            public override void RefreshTabViewModelTitle() { }
        }

        static LicenseInfoViewModel Licence(Func<LicenseData> answer) =>
            new LicenseInfoViewModel(new Log4NetLogger(typeof(DeviceRecoveryTests)), new Licensing { Answer = answer });

        [Theory]
        [InlineData(LicenseMode.Unactivated, LicenseMode.Trial)]
        [InlineData(LicenseMode.Multi, LicenseMode.Multi)]
        public async Task LicenceCheckKeepsPaidModesAndReportsEveryUnlicensedOneAsTrial(LicenseMode answer, LicenseMode expected)
        {
            var licence = Licence(() => new LicenseData(answer));
            LicenseMode? reported = null;
            licence.LicenseUpdated += (s, e) => reported = e.LicenseData.Mode;

            Assert.True(await licence.CheckStatusAsync());
            Assert.Equal(expected, licence.Mode);
            Assert.Equal(expected, reported);
            Assert.Equal(expected == LicenseMode.Trial, licence.IsTrialMode);
            Assert.Equal(expected == LicenseMode.Multi, licence.CanUpgrade);
        }

        [Fact]
        public async Task OfflineLicenceCheckAnswersNullAndStaysTrial()
        {
            var licence = Licence(() => throw new WebException("offline"));
            licence.Mode = LicenseMode.Unknown;

            Assert.Null(await licence.CheckStatusAsync());
            Assert.True(licence.IsTrialMode);
            Assert.False(await Licence(() => throw new LicenseException("refused")).TryActivateAsync("code"));
        }

        [Fact]
        public void StepsRunInListOrderAndLeavingTheLastShowsTheScanElements()
        {
            var first = new Step("RecoverFromIosStep1");
            var second = new OtherStep("RecoverFromIosStep2");
            first.Order = 1; second.Order = 2;
            var tab = new Tab(first, second);
            var shown = new List<(ShowHideElementMessage.ElementType, bool)>();
            Messenger.Default.Register<ShowHideElementMessage>(this, m => shown.Add((m.Type, m.IsVisibile)));
            try
            {
                tab.InitSteps();
                Assert.Same(first, tab.CurrentStep);
                tab.StepForward();
                Assert.Same(second, tab.CurrentStep);
                second.EnsurePreviousStepsAreCompleted();
                Assert.True(first.IsStepCompleted);
                tab.GoToStepByName("RecoverFromIosStep1");
                Assert.Same(first, tab.CurrentStep);
                tab.GoToLastStep();
                tab.StepForward();
                Assert.Same(second, tab.CurrentStep);
                Assert.Equal(new[] { (ShowHideElementMessage.ElementType.Steps, false), (ShowHideElementMessage.ElementType.ScanElements, true) }, shown);
            }
            finally { Messenger.Default.Unregister(this); }
        }

        [Fact]
        public void VisibleStepsAreNumberedInListOrderOnce()
        {
            var steps = new[] { new Step("A"), new Step("B", false), new Step("C") };
            steps[0].Order = 5; steps[1].Order = 7; steps[2].Order = 9;
            new Tab(steps);

            steps[0].ModifyOrderDynamically();
            steps[0].ModifyOrderDynamically();

            Assert.Equal(new[] { 1, 7, 2 }, steps.Select(s => s.Order));
            Assert.Equal(new[] { 1, 0, 2 }, steps.Select(s => s.StepNumberAfterModifiedDynamically));
            Assert.Equal(new[] { "1. A", "B", "2. C" }, steps.Select(s => s.Title));
        }
    }
}
