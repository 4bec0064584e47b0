/*
 * Runs a restore popup that moves an Apple device from connection to a finished restore of scanned
 * data. On load it takes the first enumerated USB device. If that device is iOS, it waits for the
 * device to trust the computer and checks that the restore app is installed, then lets the user
 * choose Selected, Current or All data. A restore collects item ids per data type from the scan
 * results and hands them to the restore data provider one category at a time, updating progress
 * and an estimated time left. USB plug-in and plug-out events re-enter this flow, and the cancel
 * command or a CancelOperationMessage stops it and closes the dialog with false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.AppleDevice.Device;
using ZALNETRO.AppleDevice.DeviceDetector;
using ZALNETRO.AppleDevice.DeviceDetector.Data;
using ZALNETRO.DeviceRecovery.Infrastructure;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Popups.ConnectDevice;
using ZALNETRO.DeviceRecovery.ViewModel.Popups.TrustDevice;
using ZALNETRO.DeviceRecovery.ViewModel.ScanResults;
using ZALNETRO.DeviceRecovery.ViewModel.ScanResults.ScanItems;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.Enums;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.RecoveryLib.Data;
using ZALNETRO.RestoreLib;
using ZALNETRO.Utils;
using MvvmDialogs;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
	public sealed class RestorePopupViewModel : CommonDialogViewModel
	{
		#region Fields

		/// <summary>
		/// Maps each restorable data type to a selector that returns the first scan-items view
		/// model of the matching kind from the scan results. TryFillIdsListFromScanResults reads
		/// AllScanItems from the result straight away, so the matching view model must be present.
		/// Only these six types are keys, and indexing with any other type throws
		/// KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<Type, Func<IScanResultsViewModel, ScanItemsViewModelBase>> _mappers = new Dictionary<Type, Func<IScanResultsViewModel, ScanItemsViewModelBase>>{
			{
				typeof ( Conversation ),
				vm =>
					vm.AllScannedItems.OfType<ScannedConversationItemsViewModel>().FirstOrDefault()
			}, {
				typeof ( WhatsappConversation ),
				vm =>
					vm.AllScannedItems.OfType<ScannedWhatsappConversationItemsViewModel>().FirstOrDefault()
			}, {
				typeof ( Contact ),
				vm =>
					vm.AllScannedItems.OfType<ScannedContactItemsViewModel>().FirstOrDefault()
			}, {
				typeof ( Note ),
				vm =>
					vm.AllScannedItems.OfType<ScannedNoteItemsViewModel>().FirstOrDefault()
			}, {
				typeof ( Call ),
				vm =>
					vm.AllScannedItems.OfType<ScannedCallItemsViewModel>().FirstOrDefault()
			}, {
				typeof ( Event ),
				vm =>
					vm.AllScannedItems.OfType<ScannedEventItemsViewModel>().FirstOrDefault()
			}
		};

		private readonly IAppleDeviceManager _appleDeviceManager;
		private readonly IUsbDeviceDetector _deviceDetector;
		private readonly IDialogService _dialogService;
		private readonly RecoveryStateViewModel _recoveryStateViewModel;
		private readonly IRestoreDataProvider _restoreDataProvider;

		private string _allDataSize;
		/// <summary>
		/// Belongs to one restore run: ExecuteRestore replaces it on each run, and the restore loop
		/// checks it between categories.
		/// </summary>
		private CancellationTokenSource _cancellation;
		/// <summary>
		/// Belongs to device connection and trust polling: DoFirstSteps cancels and replaces it,
		/// which stops a previous CheckPairing loop. CancelRestore cancels it too.
		/// </summary>
		private CancellationTokenSource _cancellationTokenSource;
		private RestoreSteps _currentStep;
		private string _currentTabDataSize;
		private string _selectedDataSize;
		private string _deviceName;
		private string _deviceUdid;
		/// <summary>
		/// The wrapped handlers are stored because SafeEventHandler produces a new delegate, and
		/// only the stored instance can later be removed from the detector's events.
		/// </summary>
		private EventHandler<UsbDevicePluggedInOutEventArgs> _onDeviceConnectedHandler;
		private EventHandler<UsbDevicePluggedInOutEventArgs> _onDeviceDisconnectedHandler;

		private string _restoreTimeLeft;
		private ICommand _cancelRestoreCommand;
		private ICommand _closeRestoreCommand;
		private ICommand _deviceNotDetectedCommand;
		private ICommand _identifyDeviceGuideCommand;
		private ICommand _troubleshootCommand;
		private bool _isTroubleshootingPopupShown;
		private ICommand _nextAfterInstallCommand;
		private int _restoreProgressValue;
		private ExportRestoreDataTypes _restoreDataTypes;
		private ICommand _restoreCommand;
		private string _exportedDataSize;

		#endregion

		#region Public properties

		public TabWithStepsViewModelBase TabsTrustSteps { get; }
		public TabWithStepsViewModelBase TabsConnectSteps { get; }

		/// <summary>
		/// Casts Application.Current to App, so this property only works while running inside this
		/// application.
		/// </summary>
		public DeviceType DeviceType => ( ( App ) Application.Current ).DeviceType;
		public IScanResultsViewModel ScanResults { get; }
		public ConfigurationViewModel ConfigurationViewModel { get; }

		public RestoreSteps CurrentStep
		{
			get{ return _currentStep; }
			set{ Set( () => CurrentStep, ref _currentStep, value ); }
		}

		public ICommand TroubleshootCommand	=> _troubleshootCommand ?? (_troubleshootCommand = new RelayCommand( () => { } ) );

		public ICommand DeviceNotDetectedCommand
		{
			get
			{
				// Only ever sets the flag to true; it is cleared only through the property setter.
				return _deviceNotDetectedCommand ??
					   ( _deviceNotDetectedCommand = new RelayCommand( () => { IsTroubleshootingPopupShown = true; } ) );
			}
		}

		public ICommand NextAfterInstallCommand
		{
			get
			{
				// Re-runs the install check after the user installs the restore app. It uses the
				// stored _deviceUdid, which is set only once the device has been found trusted.
				return _nextAfterInstallCommand ?? ( _nextAfterInstallCommand = new RelayCommand( async		
					() =>
					{
						await CheckRestoreAppInstalled( ( ( App ) Application.Current ).DeviceType, _deviceUdid );
					} ) );
			}
		}

		public ICommand RestoreCommand
		{
			get
			{
				return _restoreCommand ?? ( _restoreCommand = new RelayCommand( 
					async () =>
					{
						try
						{
							// The popup's close button is disabled for the whole restore, and the
							// finally block turns it back on even if the restore throws.
							MessengerInstance.Send( new DialogPopupCloseButtonEnabledMessage( false ) );
							// Holding Left Shift when the command runs starts the restore in
							// developer mode, which is passed on to InitDeveloperMode.
							if ( Keyboard.IsKeyDown( Key.LeftShift ) )
							{
								await ExecuteRestore( true );
								return;
							}
							await ExecuteRestore( false );
						}
						finally
						{
							MessengerInstance.Send( new DialogPopupCloseButtonEnabledMessage( true ) );
						}
					} ) );
			}
		}

		public string DeviceName
		{
			get { return _deviceName; }
			set { Set( () => DeviceName, ref _deviceName, value ); }
		}

		public string DeviceUdid
		{
			get { return _deviceUdid; }
			set { Set( () => DeviceUdid, ref _deviceUdid, value ); }
		}

		public ExportRestoreDataTypes RestoreDataTypes
		{
			get { return _restoreDataTypes; }
			set { Set( () => RestoreDataTypes, ref _restoreDataTypes, value ); }
		}

		/// <summary>
		/// Gathers ids for the chosen scope, counts the non-empty categories, and restores them in
		/// a fixed order: conversations, WhatsApp, contacts, notes, calls, events. It then moves to
		/// Completion and shows the data size of the chosen scope.
		/// </summary>
		private async Task ExecuteRestore( bool developerMode = false )
		{
			_logger.Info( $"Restore: starting restore to {DeviceName} {DeviceUdid}." );

			CurrentStep = RestoreSteps.Progress;

			_cancellation = new CancellationTokenSource();

			// A fixed 60-second estimate is shown until the first category finishes and
			// UpdateProgress replaces it.
			RestoreTimeLeft = FormatUtils.FormatTimeSpan( TimeSpan.FromSeconds( 60 ) );

			var conversationIdsToRestore = new List<long>();
			var whatsappMessageIdsToRestore = new List<long>();
			var contactIdsToRestore = new List<long>();
			var noteIdsToRestore = new List<long>();
			var callIdsToRestore = new List<long>();
			var eventIdsToRestore = new List<long>();

			_restoreDataProvider.InitDeveloperMode( developerMode );

			switch ( RestoreDataTypes )
			{
				// Selected takes only checked items from every data type.
				case ExportRestoreDataTypes.Selected:
					_logger.Info( "Restore: preparing only Selected data." );
					TryFillIdsListFromScanResults<Conversation>( conversationIdsToRestore, true );
					TryFillIdsListFromScanResults<WhatsappConversation>( whatsappMessageIdsToRestore, true );
					TryFillIdsListFromScanResults<Contact>( contactIdsToRestore, true );
					TryFillIdsListFromScanResults<Note>( noteIdsToRestore, true );
					TryFillIdsListFromScanResults<Call>( callIdsToRestore, true );
					TryFillIdsListFromScanResults<Event>( eventIdsToRestore, true );
					break;
				case ExportRestoreDataTypes.Current:
					// Current fills just the one list that matches the visible tab, and only when
					// a recoverable-data tab is selected. Otherwise all lists stay empty, and the
					// run ends at the nothing-to-restore branch.
					if ( ScanResults.IsRecoverableDataTabSelected )
					{
						_logger.Info( $"Restore: preparing current tab {ScanResults.CurrentItem}." );
						if (ScanResults.CurrentItem is ScannedConversationItemsViewModel )
						{
							TryFillIdsListFromScanResults<Conversation>( conversationIdsToRestore );
						}	
						else if ( ScanResults.CurrentItem is ScannedWhatsappConversationItemsViewModel )
						{
							TryFillIdsListFromScanResults<WhatsappConversation>( whatsappMessageIdsToRestore );
						}
						else if ( ScanResults.CurrentItem is ScannedContactItemsViewModel )
						{
							TryFillIdsListFromScanResults<Contact>( contactIdsToRestore );
						}
						else if ( ScanResults.CurrentItem is ScannedNoteItemsViewModel )
						{
							TryFillIdsListFromScanResults<Note>( noteIdsToRestore );
						}
						else if ( ScanResults.CurrentItem is ScannedCallItemsViewModel )
						{
							TryFillIdsListFromScanResults<Call>( callIdsToRestore );
						}
						else if ( ScanResults.CurrentItem is ScannedEventItemsViewModel )
						{
							TryFillIdsListFromScanResults<Event>( eventIdsToRestore );
						}
					}
					break;
				// All takes every scanned item of every type, whether checked or not.
				case ExportRestoreDataTypes.All:
					_logger.Info( "Restore: preparing all tabs data." );
					TryFillIdsListFromScanResults<Conversation>( conversationIdsToRestore );
					TryFillIdsListFromScanResults<WhatsappConversation>( whatsappMessageIdsToRestore );
					TryFillIdsListFromScanResults<Contact>( contactIdsToRestore );
					TryFillIdsListFromScanResults<Note>( noteIdsToRestore );
					TryFillIdsListFromScanResults<Call>( callIdsToRestore );
					TryFillIdsListFromScanResults<Event>( eventIdsToRestore );
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			var counter = 0;
			// Counts non-empty categories, not items, so progress advances per category. For
			// example, if only conversations and contacts have ids, count is 2, and finishing
			// conversations gives 50%.
			var count = (conversationIdsToRestore.Any() ? 1 : 0) +
						(whatsappMessageIdsToRestore.Any() ? 1 : 0) +
						(contactIdsToRestore.Any() ? 1 : 0) +
						(noteIdsToRestore.Any() ? 1 : 0) +
						(callIdsToRestore.Any() ? 1 : 0) +
						(eventIdsToRestore.Any() ? 1 : 0);

			// With nothing collected, no provider call is made and ExportedDataSize keeps its
			// previous value.
			if ( count == 0 )
			{
				_logger.Warn( "Restore: nothing to restore." );
				CurrentStep = RestoreSteps.Completion;
				return;
			}

			// Takes scan identity, device type and OS from the recovery state, but records the
			// target device's UDID and the current time as the restore time.
			var scanDescription = new ScanDescription
				{
					ScanId = _recoveryStateViewModel.ScanDescription.ScanId,
					DeviceId = DeviceUdid,
					DeviceType = _recoveryStateViewModel.ScanDescription.DeviceType,
					DeviceOs = _recoveryStateViewModel.ScanDescription.DeviceOs,
					LastRestoreDateTime = DateTime.Now
				};

			var startTime = DateTime.Now;

			// Cancellation is checked only before each category starts, since the token is not
			// passed to the provider, so a category already running finishes first. A false result
			// is only logged as failed, and the later categories still run.
			if ( !_cancellation.IsCancellationRequested && conversationIdsToRestore.Any() )
			{
				_logger.Info( "Restore: start restore conversations." );
				_logger.Info( await _restoreDataProvider.RestoreConversationsAsync( scanDescription, conversationIdsToRestore ) ? "Restore: end restore conversations." : "Restore: failed." );
				UpdateProgress( count, ++counter, startTime );
			}
			if ( !_cancellation.IsCancellationRequested && whatsappMessageIdsToRestore.Any() )
			{
 				_logger.Info( "Restore: start restore whatsapp." );
				_logger.Info( await _restoreDataProvider.RestoreWhatsappConversationsAsync( scanDescription, whatsappMessageIdsToRestore ) ? "Restore: end restore whatsapp." : "Restore: failed." );
				UpdateProgress( count, ++counter, startTime );
			}
			if ( !_cancellation.IsCancellationRequested && contactIdsToRestore.Any() )
			{
				_logger.Info( "Restore: start restore contacts." );
				_logger.Info( await _restoreDataProvider.RestoreContactsAsync( scanDescription, contactIdsToRestore ) ? "Restore: end restore contacts." : "Restore: failed." );
				UpdateProgress( count, ++counter, startTime );
			}
			if ( !_cancellation.IsCancellationRequested && noteIdsToRestore.Any() )
			{
				_logger.Info( "Restore: start restore notes." );
				_logger.Info( await _restoreDataProvider.RestoreNotesAsync( scanDescription, noteIdsToRestore ) ? "Restore: end restore notes." : "Restore: failed." );
				UpdateProgress( count, ++counter, startTime );
			}
			if ( !_cancellation.IsCancellationRequested && callIdsToRestore.Any() )
			{
				_logger.Info( "Restore: start restore calls." );
				_logger.Info( await _restoreDataProvider.RestoreCallsAsync( scanDescription, callIdsToRestore ) ? "Restore: end restore calls." : "Restore: failed." );
				UpdateProgress( count, ++counter, startTime );
			}
			if ( !_cancellation.IsCancellationRequested && eventIdsToRestore.Any() )
			{
				_logger.Info( "Restore: start restore calendar." );
				_logger.Info( await _restoreDataProvider.RestoreEventsAsync( scanDescription, eventIdsToRestore ) ? "Restore: end restore calendars." : "Restore: failed." );
				UpdateProgress(count, ++counter, startTime);
			}

			// Completion is set whether or not every category ran.
			CurrentStep			= RestoreSteps.Completion;

			// The reported size comes from the strings captured in DoFirstSteps for the chosen
			// scope, not from what the provider actually restored.
			switch ( RestoreDataTypes )
			{
				case ExportRestoreDataTypes.Selected:
					ExportedDataSize = SelectedDataSize;
					break;
				case ExportRestoreDataTypes.Current:
					ExportedDataSize = CurrentTabDataSize;
					break;
				case ExportRestoreDataTypes.All:
					ExportedDataSize = AllDataSize;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			_logger.Info("Restore: finished.");
		}

		/// <summary>
		/// Converts finished categories into a rounded percentage, then estimates the remaining
		/// time from that percentage and the start time. For example, count 3 and counter 1 gives
		/// 33.33, which rounds to 33.
		/// </summary>
		private void UpdateProgress(int count, int counter, DateTime startTime)
		{
			RestoreProgressValue	= ( int ) Math.Round( 100.0 * counter / count );
			var timeLeft			= TimeUtils.EstimateProgressFinish( RestoreProgressValue, startTime );
			RestoreTimeLeft			= FormatUtils.FormatTimeSpan( timeLeft );
		}

		/// <summary>
		/// Appends ids for one data type to the given list. Conversations and WhatsApp
		/// conversations are groups, so their children's item ids are collected; other types add
		/// their own item ids. With checkedOnly, only entries whose IsChecked equals true are
		/// taken.
		/// </summary>
		private void TryFillIdsListFromScanResults<TDataType>( List<long> list, bool checkedOnly = false )
			where TDataType : BasicData
		{
			if ( typeof(TDataType) == typeof(Conversation) )
			{
				var instances = _mappers[ typeof ( TDataType ) ].Invoke( ScanResults ).AllScanItems;
				if ( checkedOnly )
				{
					// For grouped types each child is filtered on its own state, so a partly
					// checked conversation adds only its checked children, and the group's own
					// check state is not consulted.
					list.AddRange( instances
						.SelectMany( vm => vm.AllChildren.Where( child => child.IsChecked == true ) )
						.Select( vm => vm.Item.Id ) );
				}
				else
				{
					list.AddRange( instances.SelectMany( vm => vm.AllChildren ).Select( vm => vm.Item.Id ) );
				}
			}
			else if ( typeof(TDataType) == typeof(WhatsappConversation) )
			{
				var instances = _mappers[ typeof ( TDataType ) ].Invoke( ScanResults ).AllScanItems;
				if ( checkedOnly )
				{
					list.AddRange( instances
						.SelectMany( vm => vm.AllChildren.Where( child => child.IsChecked == true ) )
						.Select( vm => vm.Item.Id ) );
				}
				else
				{
					list.AddRange( instances.SelectMany( vm => vm.AllChildren ).Select( vm => vm.Item.Id ) );
				}
			}
			else
			{
				// Flat types such as contacts, notes, calls and events add one id per scanned
				// item.
				var instances = _mappers[ typeof ( TDataType ) ].Invoke( ScanResults ).AllScanItems;
				if ( checkedOnly )
				{
					list.AddRange( instances.Where( vm => vm.IsChecked == true ).Select( vm => vm.Item.Id ) );
				}
				else
				{
					list.AddRange( instances.Select( vm => vm.Item.Id ) );
				}
			}
		}

		/// <summary>
		/// Fills the localized sentence with "Safari" for iOS devices and "Internet" otherwise.
		/// </summary>
		public string RestoreWillNotBeRestoredText =>
			string.Format( GetLocalizedString( "RestoreWillNotBeRestored" ),
				DeviceType == DeviceType.Ios ? "Safari" : "Internet" );

		public ICommand CancelRestoreCommand
		{
			get
			{
				return _cancelRestoreCommand ??
					( _cancelRestoreCommand = new RelayCommand( () =>
					{
						// The confirmation dialog returns a nullable result, and only an explicit
						// true cancels; false or a dismissed dialog leave the restore running.
						if ( QueryCanClose() )
						{
							CancelRestore();
						}
					} ) );
			}
		}

		public ICommand CloseRestoreCommand
		{
			get
			{
				return _closeRestoreCommand ??
					   (_closeRestoreCommand = new RelayCommand(() =>
					   {
						   // Only asks for the export/restore popup to be closed; it does not
						   // cancel any running work itself.
						   MessengerInstance.Send( new CloseExportAndRestorePopupMessage() );
					   }));
			}
		}

		public ICommand IdentifyDeviceGuideCommand
			=> _identifyDeviceGuideCommand ?? ( _identifyDeviceGuideCommand = new RelayCommand<string>( NavigateToBrowser ) );

		public bool IsTroubleshootingPopupShown
		{
			get { return _isTroubleshootingPopupShown; }
			set { Set( () => IsTroubleshootingPopupShown, ref _isTroubleshootingPopupShown, value ); }
		}

		public int RestoreProgressValue
		{
			get { return _restoreProgressValue; }
			set { Set( () => RestoreProgressValue, ref _restoreProgressValue, value ); }
		}

		public string RestoreTimeLeft
		{
			get { return _restoreTimeLeft; }
			set { Set( () => RestoreTimeLeft, ref _restoreTimeLeft, value ); }
		}

		public string SelectedDataSize
		{
			get { return _selectedDataSize; }
			set { Set(() => SelectedDataSize, ref _selectedDataSize, value); }
		}

		public string CurrentTabDataSize
		{
			get { return _currentTabDataSize; }
			set { Set(() => CurrentTabDataSize, ref _currentTabDataSize, value); }
		}

		public string AllDataSize
		{
			get { return _allDataSize; }
			set { Set(() => AllDataSize, ref _allDataSize, value); }
		}

		public string ExportedDataSize
		{
			get { return _exportedDataSize; }
			set { Set( () => ExportedDataSize, ref _exportedDataSize, value ); }
		}

		#endregion

		#region Constructors

		public RestorePopupViewModel( ILogger logger,
			IEnumerable<TabWithStepsViewModelBase> tabs,
			IScanResultsViewModel scanResults,
			IRestoreDataProvider restoreDataProvider,
			RecoveryStateViewModel recoveryStateViewModel,
			IUsbDeviceDetector deviceDetector,
			IAppleDeviceManager appleDeviceManager,
			IDialogService dialogService,
			ConfigurationViewModel configurationViewModel )
			: base( logger )
		{
			_restoreDataProvider = restoreDataProvider;
			_recoveryStateViewModel = recoveryStateViewModel;
			_deviceDetector = deviceDetector;
			_appleDeviceManager = appleDeviceManager;
			_dialogService = dialogService;
			ConfigurationViewModel = configurationViewModel;

			ScanResults = scanResults;

			// Tab view models are picked by exact runtime type, and ParentTab is set at once, so
			// both tab types must be among the injected tabs.
			TabsTrustSteps = tabs.FirstOrDefault( x => x.GetType() == typeof(TrustDevice.TabViewModel) );
			TabsTrustSteps.ParentTab = this;

			TabsConnectSteps = tabs.FirstOrDefault( x => x.GetType() == typeof(ConnectDevice.TabViewModel) );
			TabsConnectSteps.ParentTab = this;

			// An external cancel request for a Restore operation is handled exactly like the
			// confirmed cancel command. CancelRestore removes this registration.
			MessengerInstance.Register< CancelOperationMessage >(
					this, m =>
					{
						if ( m.Type == CancelOperationMessage.OperationType.Restore )
						{
							CancelRestore();
						}
					}, false );
		}

		#endregion

		#region Methods

		protected override async Task ExecuteOnLoad()
		{
			// The base load step runs before the device flow starts.
			await base.ExecuteOnLoad();
			await DoFirstSteps();
		}

		/// <summary>
		/// Restarts the device flow from scratch. It captures the three data sizes, resets the
		/// scope to Selected and sets the step to Undefined, then replaces the connection token so
		/// any earlier trust polling stops. Only the first enumerated device is considered.
		/// </summary>
		private async Task DoFirstSteps()
		{
			SelectedDataSize = ScanResults.SelectedItemsSizeForRestore;
			CurrentTabDataSize = ScanResults.CurrentItemsSizeForRestore;
			AllDataSize = ScanResults.TotalItemsSizeForRestore;
			RestoreDataTypes = ExportRestoreDataTypes.Selected;

			CurrentStep = RestoreSteps.Undefined;

			_cancellationTokenSource?.Cancel();
			_cancellationTokenSource = new CancellationTokenSource();

			try
			{
				// Any exception from enumeration or connecting is swallowed here, so the step
				// stays at whatever was last set, which is Undefined if enumeration itself fails.
				var devices = await _deviceDetector.EnumerateDevices();
				var device = devices.FirstOrDefault();

				if ( device != null )
				{
					_logger.Info( $"Restore: connecting to device {device.Type} {device.Name}." );
					await DoConnectDevice( device, _cancellationTokenSource.Token );
				}
				else
				{
					_logger.Info( "Restore: no device found - searching for device." );
					CurrentStep = RestoreSteps.DeviceNotConnected;
					RegisterDeviceConnected();
				}
			}
			catch
			{
			}
		}

		private async Task DoConnectDevice( Device device, CancellationToken token )
		{
			// Non-iOS devices are ignored and the popup keeps waiting for a device.
			if ( device.Type != DeviceType.Ios )
			{
				CurrentStep = RestoreSteps.DeviceNotConnected;
				RegisterDeviceConnected();
				return;
			}
			try
			{
				// The unplug handler is registered before the trust check, so removing the device
				// at any later point restarts the flow through DoFirstSteps.
				RegisterDeviceDisconnected();
				_recoveryStateViewModel.Device = device;

				_logger.Info( "Restore: trying to detect whether device is trusted." );
				// A true result means the device already trusts this computer. Otherwise the user
				// is shown the TrustComputer step while CheckPairing polls.
				if ( await _appleDeviceManager.TryPassConsentScreenAsync( device.DeviceUniqueIdentifier ) )
				{
					_logger.Info( "Restore: device is trusted." );
					DeviceName = device.Name;
					DeviceUdid = device.DeviceUniqueIdentifier;
					CurrentStep = RestoreSteps.InstallRestoreApp;
					await CheckRestoreAppInstalled( ( ( App ) Application.Current ).DeviceType, device.DeviceUniqueIdentifier);
				}
				else
				{
					_logger.Info( "Restore: device is NOT trusted." );
					CurrentStep = RestoreSteps.TrustComputer;
					await CheckPairing( device, token );
				}
			}
			catch ( Exception err )
			{
				_logger.Info( err.Message );
				// An error during connection is logged and sends the popup back to the
				// DeviceNotConnected step.
				CurrentStep = RestoreSteps.DeviceNotConnected;
			}
		}

		/// <summary>
		/// Retries the consent check every half second until the device trusts the computer. If the
		/// connection token is cancelled, it returns quietly and leaves CurrentStep unchanged.
		/// Cancellation is checked only after a failed attempt.
		/// </summary>
		private async Task CheckPairing(Device device, CancellationToken token)
		{
			_logger.Info("Restore: waiting for device to trust us.");

			while (!await _appleDeviceManager.TryPassConsentScreenAsync(device.DeviceUniqueIdentifier))
			{
				if (token.IsCancellationRequested)
				{
					return;
				}

				await Task.Delay(TimeSpan.FromSeconds(0.5));
			}

			_logger.Info("Restore: device is trusted.");
			CurrentStep = RestoreSteps.InstallRestoreApp;
			DeviceName = device.Name;
			DeviceUdid = device.DeviceUniqueIdentifier;

			await CheckRestoreAppInstalled(((App)Application.Current).DeviceType, device.DeviceUniqueIdentifier);
		}

		/// <summary>
		/// Shows Undefined while the provider checks the app. If the app is installed, the step
		/// moves to RestoreDataTypeChoice; otherwise the earlier step comes back, such as
		/// InstallRestoreApp, so the user can install the app and press Next to check again.
		/// </summary>
		private async Task CheckRestoreAppInstalled(DeviceType deviceType, string deviceUdid)
		{
			var savedStep			= CurrentStep;
			CurrentStep				= RestoreSteps.Undefined;

			if ( await _restoreDataProvider.CheckRecoveryAppInstalledAsync(deviceType, deviceUdid) )
			{
				CurrentStep = RestoreSteps.RestoreDataTypeChoice;
			}
			else
			{
				CurrentStep = savedStep;
			}
		}

		/// <summary>
		/// The handler is async void because it is an event handler. It unsubscribes first so that
		/// one plug-in event leads to one connection attempt, using the current connection token.
		/// </summary>
		private async void OnDeviceConnected( object sender, UsbDevicePluggedInOutEventArgs deviceOutEventArgs )
		{
			UnregisterDeviceConnected();
			_logger.Info( $"Restore: device {deviceOutEventArgs.Device.Type} {deviceOutEventArgs.Device.Name} connected." );
			await DoConnectDevice( deviceOutEventArgs.Device, _cancellationTokenSource.Token );
		}

		/// <summary>
		/// Unsubscribes, then reruns the whole start sequence, which also recaptures the sizes and
		/// resets the scope to Selected.
		/// </summary>
		private async void OnDeviceDisconnected( object sender, UsbDevicePluggedInOutEventArgs deviceOutEventArgs )
		{
			UnregisterDeviceDisconnected();
			await DoFirstSteps();
		}

		private void RegisterDeviceConnected()
		{
			// Replaces the stored handler with a freshly wrapped one before subscribing.
			_onDeviceConnectedHandler = EventHandlerHelper.SafeEventHandler<UsbDevicePluggedInOutEventArgs>( OnDeviceConnected );
			_deviceDetector.UsbDevicePluggedIn += _onDeviceConnectedHandler;
		}

		private void UnregisterDeviceConnected()
		{
			// Removes the last stored wrapper, if any; nothing happens before the first
			// registration.
			EventHandler<UsbDevicePluggedInOutEventArgs> eventHandler = _onDeviceConnectedHandler;
			if ( eventHandler != null )
			{
				_deviceDetector.UsbDevicePluggedIn -= eventHandler;
			}
		}


		private void RegisterDeviceDisconnected()
		{
			_onDeviceDisconnectedHandler = EventHandlerHelper.SafeEventHandler<UsbDevicePluggedInOutEventArgs>( OnDeviceDisconnected );
			_deviceDetector.UsbDevicePluggedOut += _onDeviceDisconnectedHandler;
		}

		private void UnregisterDeviceDisconnected()
		{
			var eventHandler = _onDeviceDisconnectedHandler;
			if ( eventHandler != null )
			{
				_deviceDetector.UsbDevicePluggedOut -= eventHandler;
			}
		}

		private bool QueryCanClose()
		{
			// The shell view model, taken from the service locator, is used as the owner of the
			// modal confirmation dialog.
			var shellViewModel = (ShellViewModel)CommonServiceLocator.ServiceLocator.Current.GetInstance(typeof(ShellViewModel));

			var result = _dialogService.ShowDialog(shellViewModel,
							new CancelRestoreConfirmationPopupViewModel(_logger));

			return result == true;
		}

		/// <summary>
		/// Returns the step to data-type choice and stops listening for cancel messages, so later
		/// messages are ignored. It then cancels both the restore run and the connection polling,
		/// and closes the dialog with a false result.
		/// </summary>
		private void CancelRestore()
		{
			_logger.Info( "Restore cancelled." );
			CurrentStep = RestoreSteps.RestoreDataTypeChoice;
			MessengerInstance.Unregister<CancelOperationMessage>(this);
			_cancellation?.Cancel();
			_cancellationTokenSource?.Cancel();
			DialogResult = false;
		}

		private void NavigateToBrowser( string linkType )
		{
			// Only sends the link type as a message; opening the link is left to whatever handles
			// OpenInternetLinkMessage.
			MessengerInstance.Send<OpenInternetLinkMessage>( new OpenInternetLinkMessage( linkType ) );
		}

		#endregion
	}
}
