/*
 * Home tab whose launch commands record tracking events and then hand off to an external recovery
 * tool. The iOS, Android and SD card commands report the first-run choice once, clear the
 * first-launch setting, publish a click, hide the console and launch the tool for their device
 * type. The Windows phone command only publishes a click. StartDeviceScanMessage broadcasts, such
 * as those from the tray popups, take the same launch path with their scan id.
 */
using System;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using System.Windows.Input;
using ZALNETRO.Console.Messages;
using ZALNETRO.Console.Properties;
using ZALNETRO.Console.Utils;
using ZALNETRO.Enums;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using GalaSoft.MvvmLight.Command;
using Ninject.Extensions.Logging;

namespace ZALNETRO.Console.ViewModel.Tabs
{
	public class HomeTabViewModel : TabWithInetCheckBase<HomeLinkType>
	{
		private readonly ConfigurationViewModel _configurationViewModel;
		private readonly ITrackingService _trackingService;
		private readonly ICommonService _commonService;
		private ICommand _launchIosRecovery;
		private ICommand _launchAndroidRecovery;
		private ICommand _launchWindowsPhoneRecovery;
		private ICommand _launchSdCardRecovery;

		public LicenseInfoViewModel LicenseInfoViewModel { get; }

		public HomeTabViewModel(ILogger logger, LicenseInfoViewModel licenseInfoViewModel, ConfigurationViewModel configurationViewModel, ICommonService commonService,
			ITrackingService trackingService) : base(logger)
        {
			LicenseInfoViewModel = licenseInfoViewModel;
			_configurationViewModel = configurationViewModel;
			_trackingService = trackingService;
			_commonService = commonService;

			// The async lambda becomes a fire-and-forget Action, so Send returns without waiting
			// for the launch or seeing its exceptions.
			MessengerInstance.Register<StartDeviceScanMessage>(this, async m => await StartRecoveryToolAsync(m.Type, m.ScanId));
		}

		public override int Order => 1;

		/// <summary>
		/// Publishes the click first, then takes the first configured home link of that type. It
		/// returns an empty string when none matches.
		/// </summary>
		protected override string GetLink(HomeLinkType linkType)
        {
            _trackingService.PublishGUIEvent(ApplicationNames.Console, "Home", linkType.ToString(), "clicked");
            var homeLink = _configurationViewModel.HomeLinks.FirstOrDefault(l => l.Type == linkType);
            return homeLink == null ? string.Empty : homeLink.Link;
        }

        public override void OnTabEntered() => _trackingService.PublishGUIEvent(ApplicationNames.Console, "Shell", "Home", "clicked");

        public ICommand LaunchIosRecovery => _launchIosRecovery ?? (_launchIosRecovery = new RelayCommand(async () =>
        {
            // The preference is awaited before the flag is cleared, so a failing publish leaves
            // IsFirstLaunch set. The flag changes only in memory here, with no Save call.
            if (Settings.Default.IsFirstLaunch) 
			{
				await _trackingService.PublishFirstRunPreference(ApplicationNames.IosRecovery);
                Settings.Default.IsFirstLaunch = false;
			}

			await _trackingService.PublishGUIEventAsync(ApplicationNames.Console, "Home", "iOS", "clicked");
			await StartRecoveryToolAsync(DeviceType.Iphone);
        }));

        public ICommand LaunchAndroidRecovery => _launchAndroidRecovery ?? (_launchAndroidRecovery = new RelayCommand(async () =>
        {
            if (Settings.Default.IsFirstLaunch) 
			{
				await _trackingService.PublishFirstRunPreference(ApplicationNames.AndroidRecovery);
                Settings.Default.IsFirstLaunch = false;
			}
                
            await _trackingService.PublishGUIEventAsync(ApplicationNames.Console, "Home", "Android", "clicked");
            await StartRecoveryToolAsync(DeviceType.Android);
        }));

        public ICommand LaunchWindowsPhoneRecovery => _launchWindowsPhoneRecovery ?? (_launchWindowsPhoneRecovery = new RelayCommand(() => _trackingService.PublishGUIEvent(ApplicationNames.Console, "Home", "Windows phone", "clicked")));

        public ICommand LaunchSdCardRecovery => _launchSdCardRecovery ?? (_launchSdCardRecovery = new RelayCommand(async () => 
		{
			if (Settings.Default.IsFirstLaunch) 
			{
				await _trackingService.PublishFirstRunPreference(ApplicationNames.SdCardRecovery);
                Settings.Default.IsFirstLaunch = false;
			}

			await _trackingService.PublishGUIEventAsync(ApplicationNames.Console, "Home", "SD Card", "clicked");
			await StartRecoveryToolAsync(DeviceType.SdCard);
		}));

		/// <summary>
		/// Hides the console through a message before launching. scanId is null for home-button
		/// launches and is otherwise the value carried by the message.
		/// </summary>
		private async Task StartRecoveryToolAsync(DeviceType device, Guid? scanId = null)
        {
            MessengerInstance.Send(new ChangeConsoleVisibilityMessage(false));
            await RecoveryToolService.LaunchRecoveryToolAsync(device, _commonService, scanId);
		}
    }
}
