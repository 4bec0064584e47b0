/*
 * Schedules tray popups: an advert, shown only in trial mode, about every two days, and a
 * scan-completed notice that starts ten minutes after an advert cycle begins and then repeats
 * every two days. The time of the last advert is kept in application settings, so the two-day
 * rhythm carries across restarts. StartAdvertise chooses one of three paths from that saved time
 * and hands off to repeating System.Timers timers, whose handlers run off the UI thread. Popups
 * are requested through the messenger. The latest processed scan reaches the popup through the
 * shared ScanStateViewModel.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using ZALNETRO.Console.Messages;
using ZALNETRO.Console.Properties;
using ZALNETRO.Console.Utils;
using ZALNETRO.Enums;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Utils;
using ZALNETRO.WcfClient.Contracts;
using Ninject.Extensions.Logging;

namespace ZALNETRO.Console.ViewModel
{
    public class AdvertViewModel : CommonViewModel
    {
        #region Constructors

        public AdvertViewModel(ILogger logger, IRecoverySourcesService recoverySourcesService,
            ScanStateViewModel scanStateViewModel, LicenseInfoViewModel licenseInfoViewModel)
            : base(logger)
        {
            _recoverySourcesService = recoverySourcesService;
            _scanStateViewModel = scanStateViewModel;
            _licenseInfoViewModel = licenseInfoViewModel;
        }

        #endregion Constructors

        #region Properties & Indexers

        /// <summary>
        /// Two days, or 172,800,000 ms. This is the repeat period of both the advert timer and the
        /// scan-completed timer.
        /// </summary>
        private static readonly TimeSpan TimerInterval = TimeSpan.FromDays(2);
        /// <summary>
        /// Ten minutes, or 600,000 ms. This is the wait between an advert cycle starting and the
        /// scan-completed cycle starting.
        /// </summary>
        private static readonly TimeSpan DelayTimerTime = TimeSpan.FromMinutes(10);

        private readonly IRecoverySourcesService _recoverySourcesService;
        private readonly ScanStateViewModel _scanStateViewModel;
        private readonly LicenseInfoViewModel _licenseInfoViewModel;

        /// <summary>
        /// Repeating timers created by StartAdvertPopup and StartScanCompletePopup; each call
        /// replaces the stored reference with a new timer.
        /// </summary>
        private Timer _adverTimer;
        private Timer _scTimer;

        #endregion Properties & Indexers

        #region Methods

        public void StartAdvertise()
        {
            // On the first run no advert time is saved yet. The current time is recorded without
            // showing an advert, and after ten minutes the scan-completed cycle starts without an
            // immediate check.
            if (!Settings.Default.LastAdTime.HasValue)
            {
                Settings.Default.LastAdTime = DateTime.Now;
                Settings.Default.Save();

                StartAdvertPopup();
                var timer = new Timer(DelayTimerTime.TotalMilliseconds);
                timer.Elapsed += (sender, args) =>
                {
                    StartScanCompletePopup();
                    // System.Timers.Timer repeats by default, so stopping it inside the handler
                    // turns this into a one-shot delay.
                    timer.Stop();
                };
                timer.Start();
                return;
            }
            var lastAdTime = Settings.Default.LastAdTime.Value;

            var current = DateTime.Now;
            var delta = current - lastAdTime;

            // Two days or more have passed since the last advert, so one is shown now. After ten
            // minutes this path also checks for a completed scan at once before starting the
            // repeating scan timer.
            if (delta.TotalDays >= 2d)
            {
                ShowAdvertAndSaveTime();
                StartAdvertPopup();
                var timer = new Timer(DelayTimerTime.TotalMilliseconds);
                timer.Elapsed += async (s, a) =>
                {
                    await ShowScanComplete();
                    StartScanCompletePopup();
                    timer.Stop();
                };
                timer.Start();
                return;
            }
            // Less than two days have passed, so the code waits out the remainder. Example: an
            // advert 30 hours ago gives 48 − 30 = 18 hours, or 64,800,000 ms, before the advert
            // path runs.
            var delayedTime = lastAdTime + TimeSpan.FromDays(2) - DateTime.Now;
            var delayedtimer = new Timer(delayedTime.TotalMilliseconds);
            delayedtimer.Elapsed += (sender, args) =>
            {
                ShowAdvertAndSaveTime();
                StartAdvertPopup();
                delayedtimer.Stop();
                // The lambda captures the variable, not the timer. After this reassignment, the
                // inner handler's Stop acts on the new ten-minute timer; the first timer was
                // stopped just above.
                delayedtimer = new Timer(DelayTimerTime.TotalMilliseconds);
                delayedtimer.Elapsed += async (s, a) =>
                {
                    await ShowScanComplete();
                    StartScanCompletePopup();
                    delayedtimer.Stop();
                };
                delayedtimer.Start();
            };
            delayedtimer.Start();
        }

        private void StartAdvertPopup()
        {
            // Outside trial mode, no repeating advert timer is created at all.
            if (!_licenseInfoViewModel.IsTrialMode) return;
            _adverTimer = new Timer(TimerInterval.TotalMilliseconds) { AutoReset = true };
            _adverTimer.Elapsed += (sender, args) => ShowAdvertAndSaveTime();
            _adverTimer.Start();
        }

        private void ShowAdvertAndSaveTime()
        {
            // The time is saved even outside trial mode, so the next StartAdvertise measures from
            // this moment either way.
            Settings.Default.LastAdTime = DateTime.Now;
            Settings.Default.Save();

            if (!_licenseInfoViewModel.IsTrialMode) return;
            MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.Advert));
        }

        private void StartScanCompletePopup()
        {
            _scTimer = new Timer(TimerInterval.TotalMilliseconds) { AutoReset = true };
            _scTimer.Elapsed += async (sender, args) => await ShowScanComplete();
            _scTimer.Start();
        }

        private async Task ShowScanComplete()
        {
            // The whole check is skipped while the recovery tool is running.
            if (!RecoveryToolService.CheckToolIsRunning())
            {
                FolderUtils.EnsureItunesBackupsFolderAccessControl();
                
                var scans = await _recoverySourcesService.ListSavedScansAsync(DeviceType.Iphone, BackupSource.FromApp);
                // Picks the newest processed scan by ScanTime and ignores unprocessed ones; if
                // none is left, no popup is sent.
                var ds = scans.Where(scanDescription => scanDescription.IsProcessed)
                    .OrderByDescending(x => x.ScanTime)
                    .FirstOrDefault();
                if (ds != null)
                {
                    // Set before the message is sent, so the popup can read this scan from the
                    // shared ScanStateViewModel.
                    _scanStateViewModel.ScanDescription = ds;
                    MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.ScanCompletedInTray));
                }
            }
        }

        #endregion Methods
    }
}
