using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CommonServiceLocator;
using ED.Shared.Data;
using ED.Shared.Data.Interfaces;
using ED.Shared.ScanItems.Base;
using GalaSoft.MvvmLight.CommandWpf;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Popups;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.Enums;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.Infrastructure.Settings;
using ZALNETRO.Infrastructure.Settings.EnigmaRecovery;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.RecoveryLib;
using ZALNETRO.RecoveryLib.Data;
using ZALNETRO.RecoveryLib.EventArgs;
using ZALNETRO.Scanning;
using ZALNETRO.Utils;
using RecalculateItemsCountMessage = ED.Shared.Messages.RecalculateItemsCountMessage;
using SelectScanItemMessage = ED.Shared.Messages.SelectScanItemMessage;

namespace ZALNETRO.DeviceRecovery.ViewModel.ScanResults
{
    /// <summary>
    /// Drives one scan: runs 016's scan on the backup the tab chose (or reads a saved scan), fills
    /// the Scanned* lists as items come, and tells the shell and the steps when it ends.
    /// </summary>
    public class ScanResultsViewModel : CommonViewModel, IScanResultsViewModel
    {
        /// <summary>The types the restore puts back on a device (RestorePopupViewModel's mappers).</summary>
        private static readonly Type[] RestorableTypes = { typeof(Conversation), typeof(WhatsappConversation), typeof(Contact), typeof(Note), typeof(Call), typeof(Event) };

        /// <summary>Builds the conversation of a message type from one of its messages.</summary>
        private static readonly Dictionary<Type, Func<BasicData, BasicData>> Conversations = new Dictionary<Type, Func<BasicData, BasicData>>
        {
            { typeof(Conversation), m => { var x = (Message)m; return new Conversation(x.ConversationId, false, x.Name, x.Phone, x.Email, x.ProfileImage); } },
            { typeof(WhatsappConversation), m => { var x = (WhatsappMessage)m; return new WhatsappConversation(x.ConversationId, false, x.PartnerName, x.Phone, null, x.ProfileImage); } },
            { typeof(KikConversation), m => new KikConversation(((KikMessage)m).ConversationId, false, ((KikMessage)m).Name) },
            { typeof(ViberConversation), m => { var x = (ViberMessage)m; return new ViberConversation(x.ConversationId, false, x.Phone, x.Name, x.ChatName); } },
        };

        private readonly ILicenseInfoViewModel _licenseInfoViewModel;
        private readonly IScanning _scanning;
        private readonly IRecoveryDataProvider _recoveryDataProvider;
        private readonly ISoftwareSettings<EnigmaRecoverySettings> _settings;
        /// <summary>
        /// A type gets a list only if CreateList knows it. Items of any other type are dropped.
        /// </summary>
        private readonly Dictionary<ScanType, ScanItemsViewModel> _lists = new Dictionary<ScanType, ScanItemsViewModel>();
        /// <summary>
        /// Only Messages and WhatsApp get an attachment list, and only when that type's own list
        /// exists.
        /// </summary>
        private readonly Dictionary<ScanType, ScanItemsViewModel> _attachments = new Dictionary<ScanType, ScanItemsViewModel>();
        private ScanReportViewModel _report;
        private ScanItemsViewModelBase _currentItem;
        private bool _isScanRunning;
        private bool _isScanHasBeenStopedByUser;
        private ICommand _advancedSearchCommand;

        public ScanResultsViewModel(ILogger logger, ILicenseInfoViewModel licenseInfoViewModel, RecoveryStateViewModel recoveryState,
            IScanning scanning, IRecoveryDataProvider recoveryDataProvider, ISoftwareSettings<EnigmaRecoverySettings> settings) : base(logger)
        {
            _licenseInfoViewModel = licenseInfoViewModel;
            RecoveryState = recoveryState;
            _scanning = scanning;
            _recoveryDataProvider = recoveryDataProvider;
            _settings = settings;
            MessengerInstance.Register<RecalculateItemsCountMessage>(this, m => RaiseCounts());
            MessengerInstance.Register<SelectScanItemMessage>(this, m => CurrentItem = m.ViewModelBase);
            MessengerInstance.Register<ApplyAdvancedSearchMessage>(this, m =>
            {
                var search = m.SearchParameters;
                foreach (var location in search.SearchLocations)
                {
                    // Every location is refiltered: a checked one with the search's text, range
                    // and size, an unchecked one with null for each.
                    var isSearched = location.IsChecked == true;
                    location.Item.ApplyFilters(isSearched ? search.SearchText : null, isSearched ? search.DateTimeRange : null, isSearched ? search.SizeParameters : null);
                }
            });
        }

        public ObservableCollection<ScanItemsViewModelBase> Items { get; } = new ObservableCollection<ScanItemsViewModelBase>();

        /// <summary>
        /// Attachment lists are included here, so every sum below covers them as well.
        /// </summary>
        public IEnumerable<ScanItemsViewModelBase> AllScannedItems => _lists.Values.Concat(_attachments.Values);

        public RecoveryStateViewModel RecoveryState { get; }

        public ScanItemsViewModelBase CurrentItem
        {
            get => _currentItem;
            set
            {
                var previous = _currentItem;
                // Set returns false for an unchanged value; in that case the hooks and the count
                // refresh are skipped.
                if (!Set(() => CurrentItem, ref _currentItem, value)) return;
                // The old list's exit hook, which is given the old list itself, runs before the
                // new list's enter hook.
                previous?.OnScanItemsExited(previous);
                value?.OnScanItemsEntered();
                RaiseCounts();
            }
        }

        public bool IsScanRunning
        {
            get => _isScanRunning;
            private set => Set(() => IsScanRunning, ref _isScanRunning, value);
        }

        public bool IsOpenSavedScanMode { get; private set; }

        public bool IsScanHasBeenStopedByUser
        {
            get => _isScanHasBeenStopedByUser;
            private set => Set(() => IsScanHasBeenStopedByUser, ref _isScanHasBeenStopedByUser, value);
        }

        /// <summary>
        /// False when there is no current list, because a null Count does not compare as greater
        /// than zero.
        /// </summary>
        public bool IsCurrentItemWithData => CurrentItem?.Count > 0;

        public bool IsRecoverableDataTabSelected => CurrentItem != null && RestorableTypes.Contains(CurrentItem.Type);

        public int SelectedItemsCountInt => AllScannedItems.Sum(x => x.SelectedItemsCount);

        public ulong SelectedItemsSizeOnDisk => Size(AllScannedItems, true);

        public ulong CurrentItemsSizeOnDisk => Size(new[] { CurrentItem }, false);

        public ulong TotalItemsSizeOnDisk => Size(AllScannedItems, false);

        public string SelectedItemsSize => FormatUtils.FormatFileSize(SelectedItemsSizeOnDisk);

        public string CurrentItemsSize => FormatUtils.FormatFileSize(CurrentItemsSizeOnDisk);

        public string TotalItemsSize => FormatUtils.FormatFileSize(TotalItemsSizeOnDisk);

        public string SelectedItemsSizeForRestore => FormatUtils.FormatFileSize(Size(Restorable(AllScannedItems), true));

        public string CurrentItemsSizeForRestore => FormatUtils.FormatFileSize(Size(Restorable(new[] { CurrentItem }), false));

        public string TotalItemsSizeForRestore => FormatUtils.FormatFileSize(Size(Restorable(AllScannedItems), false));

        private static IEnumerable<ScanItemsViewModelBase> Restorable(IEnumerable<ScanItemsViewModelBase> lists) =>
            lists.Where(x => x != null && RestorableTypes.Contains(x.Type));

        /// <summary>
        /// Null lists are skipped, so a null CurrentItem gives 0. For example, lists of 300 and 200
        /// bytes give 500.
        /// </summary>
        private static ulong Size(IEnumerable<ScanItemsViewModelBase> lists, bool selected) =>
            lists.Where(x => x != null).Aggregate(0UL, (sum, x) => sum + (selected ? x.SelectedItemsDataSize : x.ItemsDataSize));

        private ShellViewModel Shell => ServiceLocator.Current.GetInstance<ShellViewModel>();

        /// <summary>The advanced search of these results (its matches arrive as ApplyAdvancedSearchMessage).</summary>
        public ICommand AdvancedSearchCommand => _advancedSearchCommand ?? (_advancedSearchCommand = new RelayCommand(() =>
            ServiceLocator.Current.GetInstance<IDialogService>().ShowDialog(this, new AdvancedSearchPopupViewModel(_logger, this))));

        public void Init(TabWithStepsViewModelBase tab)
        {
            var scan = RecoveryState.ScanDescription;
            // A saved scan is recognised by the tab's type. It is read from storage and never
            // scanned.
            IsOpenSavedScanMode = tab is Tabs.OpenSavedScan.TabViewModel;
            BuildTree(scan);
            // This is set before either path because Complete does nothing unless a scan is
            // running.
            IsScanRunning = true;
            Shell.IsStartingPopulatingScanResult = true;
            if (IsOpenSavedScanMode)
            {
                // Not awaited: the reader logs its own errors and calls Complete when done.
                OpenSavedScanAsync(scan);
                return;
            }

            // Handlers are attached before StartScan so no early event is missed. Detach removes
            // these same four.
            _scanning.ItemsExtracted += OnItemsExtracted;
            _scanning.ScanStatusChanged += OnScanStatusChanged;
            _scanning.MessageAttachmentUpdated += OnMessageAttachmentUpdated;
            _scanning.ContactProfilePictureUpdated += OnContactProfilePictureUpdated;
            _scanning.ResetCancellationToken();
            _scanning.Init(new DirectoryInfo(_recoveryDataProvider.GetUserFolder()));
            // The scan is incremental only when the setting is on and the tab's Tag is
            // "CaseIncrementalBackup". A null tab or Tag gives a full scan.
            var isIncremental = _settings.Settings.IsIncrementalBackupActivated && tab?.Tag?.ToString() == "CaseIncrementalBackup";
            _scanning.StartScan(scan, RecoveryState.BackupLocation ?? new DirectoryInfo(scan.BackupLocation), isIncremental);
        }

        public Task PreInit(BackupSource scanSource, string deviceOsVersion)
        {
            var scan = RecoveryState.ScanDescription;
            if (scan != null)
            {
                scan.BackupSource = scanSource;
                // A null OS version keeps the one already recorded.
                scan.DeviceOsVersion = deviceOsVersion ?? scan.DeviceOsVersion;
            }
            return Task.CompletedTask;
        }

        public async Task StopScanning()
        {
            // Once the scan has ended, stopping is a no-op.
            if (!IsScanRunning) return;
            IsScanHasBeenStopedByUser = true;
            await _scanning.StopScan();
            // Complete may already have run on the Finished status. Its running check makes a
            // second call do nothing.
            OnUiThread(Complete);
        }

        public async Task CancelScanning()
        {
            if (!IsScanRunning) return;
            // Detaching first keeps late events out of the abandoned lists. Complete then returns
            // early, so no ScanCompletedMessage is sent.
            Detach();
            IsScanRunning = false;
            Shell.IsStartingPopulatingScanResult = false;
            // A saved scan is only being read, so the scanning service has no run to cancel.
            if (!IsOpenSavedScanMode) await _scanning.CancelScan();
        }

        /// <summary>One list per scanned type under the scan report; attachments sit under their messages.</summary>
        private void BuildTree(ScanDescription scan)
        {
            _report = new ScanReportViewModel(_logger, _licenseInfoViewModel)
            {
                Header = scan.DeviceName, DeviceName = scan.DeviceName, DeviceModel = scan.DeviceModel, OsVersion = scan.DeviceOsVersion,
                BackupSource = scan.BackupSource, DeviceType = scan.DeviceType, IsEncrypted = scan.IsEncrypted,
                AllScanItems = new List<ScanItemWithChildrenViewModelBase<BasicData>>()
            };
            foreach (var type in scan.ScanTypes.GetScanTypes())
            {
                var list = CreateList(type);
                // A type CreateList returns null for stays out of the tree.
                if (list == null) continue;
                _lists[type] = list;
                Add(_report, list);
            }
            // This must follow the loop, because attachments go only under a Messages or WhatsApp
            // list that already exists.
            AddAttachments(ScanType.Messages, new ScannedPictureAttachmentsItemsViewModel(_logger, GetLocalizedString("ScanResultsMessagePictureAttachments"), _licenseInfoViewModel, isSubfolder: true));
            AddAttachments(ScanType.WhatsApp, new ScannedWhatsappAttachmentsItemsViewModel(_logger, GetLocalizedString("ScanResultsWhatsappPictureAttachments"), _licenseInfoViewModel, isSubfolder: true));
            Items.Add(_report);
            // Selecting the report runs its enter hook and the first count refresh.
            CurrentItem = _report;
        }

        private static void Add(ScanItemsViewModelBase parent, ScanItemsViewModelBase child)
        {
            child.Parent = parent;
            // IsLoading stays true until Complete clears it on every list.
            child.IsLoading = true;
            parent.Items.Add(child);
        }

        private void AddAttachments(ScanType type, ScanItemsViewModel attachments)
        {
            if (!_lists.TryGetValue(type, out var messages)) return;
            _attachments[type] = attachments;
            Add(messages, attachments);
        }

        private ScanItemsViewModel CreateList(ScanType type)
        {
            switch (type)
            {
                case ScanType.Messages: return new ScannedConversationItemsViewModel(_logger, GetLocalizedString("ScanResultsMessages"), _licenseInfoViewModel);
                case ScanType.WhatsApp: return new ScannedWhatsappConversationItemsViewModel(_logger, GetLocalizedString("ScanResultsWhatsapp"), _licenseInfoViewModel);
                case ScanType.Kik: return new ScannedKikConversationItemsViewModel(_logger, GetLocalizedString("ScanResultsKik"), _licenseInfoViewModel);
                case ScanType.Viber: return new ScannedViberConversationItemsViewModel(_logger, GetLocalizedString("ScanResultsViber"), _licenseInfoViewModel);
                case ScanType.Contacts: return new ScannedContactItemsViewModel(_logger, GetLocalizedString("ScanResultsContacts"), _licenseInfoViewModel);
                case ScanType.CallHistory: return new ScannedCallItemsViewModel(_logger, GetLocalizedString("ScanResultsCalls"), _licenseInfoViewModel);
                case ScanType.Calendar: return new ScannedEventItemsViewModel(_logger, GetLocalizedString("ScanResultsCalendar"), _licenseInfoViewModel);
                case ScanType.Notes: return new ScannedNoteItemsViewModel(_logger, GetLocalizedString("ScanResultsNotes"), _licenseInfoViewModel);
                case ScanType.Photo: return new ScannedPhotoItemsViewModel(_logger, GetLocalizedString("ScanResultsPhotos"), _licenseInfoViewModel);
                case ScanType.Video: return new ScannedVideoItemsViewModel(_logger, GetLocalizedString("ScanResultsVideos"), _licenseInfoViewModel);
                case ScanType.InternetHistory: return new ScannedBrowserHistoryEntryItemsViewModel(_logger, GetLocalizedString("ScanResultsInternetHistory"), _licenseInfoViewModel);
                default: return null;
            }
        }

        /// <summary>
        /// Adds scanned items to a list and shows them through its filters. Messages go under their
        /// conversation (found by ConversationId, or made from the first of its messages).
        /// </summary>
        public static void AddItems(ScanItemsViewModel list, IEnumerable<BasicData> items, ILogger logger)
        {
            if (Conversations.TryGetValue(list.Type, out var conversationOf))
            {
                // Every item here must implement IMessageDataType, or the cast throws. For
                // example, messages in conversations A, A, B form two groups.
                foreach (var messages in items.GroupBy(x => ((IMessageDataType)x).ConversationId))
                {
                    // A later batch for the same conversation joins the existing node instead of
                    // making a second one.
                    var conversation = list.ScItems.FirstOrDefault(x => x.Item.Id == messages.Key);
                    if (conversation == null)
                    {
                        list.ScItems.Add(conversation = new ScanItemWithChildrenViewModelBase<BasicData>(conversationOf(messages.First()), logger) { ParentViewModel = list });
                    }
                    conversation.AllChildren.AddRange(messages.Select(x => new ScanItemViewModelBase<BasicData>(x, logger)));
                }
            }
            else
            {
                list.ScItems.AddRange(items.Select(x => new ScanItemWithChildrenViewModelBase<BasicData>(x, logger) { ParentViewModel = list }));
            }
            // New items show only once the filter is run again.
            list.RefreshFilter();
        }

        private void Add(ScanType type, IEnumerable<BasicData> items)
        {
            if (_lists.TryGetValue(type, out var list)) AddItems(list, items, _logger);
        }

        /// <summary>
        /// async void means nothing awaits this method, so every exception is caught here. Complete
        /// runs after success or failure.
        /// </summary>
        private async void OpenSavedScanAsync(ScanDescription scan)
        {
            try
            {
                foreach (var type in _lists.Keys.ToList())
                {
                    var items = (await Read(type, scan)).ToList();
                    Add(type, items);
                    // Only Messages and WhatsApp have attachment lists, so only their items are
                    // cast to IMessageDataType here.
                    if (_attachments.TryGetValue(type, out var attachments))
                        AddItems(attachments, items.Where(x => ((IMessageDataType)x).FirstAttachment != null), _logger);
                }
            }
            catch (Exception e)
            {
                _logger.ErrorException("Could not read the saved scan.", e);
            }
            Complete();
        }

        private async Task<IEnumerable<BasicData>> Read(ScanType type, ScanDescription scan)
        {
            switch (type)
            {
                case ScanType.Messages: return await _recoveryDataProvider.GetMessagesAsync(scan, null);
                case ScanType.WhatsApp: return await _recoveryDataProvider.GetWhatsappMessagesAsync(scan);
                case ScanType.Kik: return await _recoveryDataProvider.GetKikMessagesAsync(scan);
                case ScanType.Viber: return await _recoveryDataProvider.GetViberMessagesAsync(scan);
                case ScanType.Contacts: return await _recoveryDataProvider.GetContactsAsync(scan);
                case ScanType.CallHistory: return await _recoveryDataProvider.GetCallsAsync(scan);
                case ScanType.Calendar: return await _recoveryDataProvider.GetEventsAsync(scan);
                case ScanType.Notes: return await _recoveryDataProvider.GetNotesAsync(scan);
                case ScanType.Photo: return await _recoveryDataProvider.GetPhotosAsync(scan);
                case ScanType.Video: return await _recoveryDataProvider.GetVideosAsync(scan);
                case ScanType.InternetHistory: return await _recoveryDataProvider.GetInternetAsync(scan);
                // A type with no reader yields no items.
                default: return new BasicData[0];
            }
        }

        /// <summary>
        /// Invoke runs the action on the UI thread and blocks the caller until it is done. The
        /// bound collections may only change there.
        /// </summary>
        private static void OnUiThread(Action action) => Application.Current.Dispatcher.Invoke(action);

        private void OnItemsExtracted(object sender, ItemsExtractedEventArgs e) => OnUiThread(() => Add(e.ScanType, e.Items));

        private void OnScanStatusChanged(object sender, ScanStatusChangedEventArgs e)
        {
            // Only Finished completes the scan; other statuses are ignored.
            if (e.Status == RecoveryProgress.Finished) OnUiThread(Complete);
        }

        /// <summary>"Show" lists the messages whose first attachment was extracted; "Refresh" updates the ones shown.</summary>
        private void OnMessageAttachmentUpdated(object sender, AttachmentRefreshedEventArgs e) => OnUiThread(() =>
        {
            if (!_attachments.TryGetValue(e.ScanType, out var attachments)) return;
            if (e.ActionAttachment == AttachmentRefreshedEventArgs.ActionAttachmentEnum.Show)
            {
                AddItems(attachments, e.Items, _logger);
                return;
            }
            // The new first attachment is copied onto shown messages with the same id. The
            // refilter then shows or hides the changed items.
            Update(e.ScanType, e.Items, (shown, updated) => shown.FirstAttachment = updated.FirstAttachment);
            attachments.RefreshFilter();
        });

        private void OnContactProfilePictureUpdated(object sender, RefreshContactProfilePictureEventArgs e) =>
            OnUiThread(() => Update(e.ScanType, e.Items, (shown, updated) => shown.ProfileImage = updated.ProfileImage));

        /// <summary>Copies a change onto the messages shown with the same id (the scan sends copies).</summary>
        private void Update(ScanType type, IEnumerable<BasicData> items, Action<IMessageDataType, IMessageDataType> copy)
        {
            // Both the type list and its attachment list are searched, since each holds its own
            // node for a message.
            var lists = new[] { _lists, _attachments }.Where(x => x.ContainsKey(type)).Select(x => x[type]);
            // A node's children are its items; a node without children stands for its own item.
            var shown = lists.SelectMany(x => x.ScItems).SelectMany(x => x.AllChildren.Select(c => c.Item).DefaultIfEmpty(x.Item)).OfType<IMessageDataType>().ToList();
            foreach (var updated in items.OfType<IMessageDataType>())
                foreach (var message in shown.Where(x => x.Id == updated.Id))
                    copy(message, updated);
        }

        private void Complete()
        {
            // Guards against a second run, for example a Finished status after StopScanning has
            // already completed.
            if (!IsScanRunning) return;
            // Detaching first stops events from arriving after the lists are marked complete.
            Detach();
            IsScanRunning = false;
            foreach (var list in AllScannedItems)
            {
                list.IsLoading = false;
                list.IsScanningForDataTypeCompleted = true;
            }
            _report.IsScanComplete = true;
            // These sums include the attachment lists and are stored as strings on the report.
            _report.ExistingItems = AllScannedItems.Sum(x => x.AvailableExistingCount).ToString();
            _report.DeletedItems = AllScannedItems.Sum(x => x.AvailableDeletedCount).ToString();
            RaiseCounts();
            // The second argument is true when any type list, attachment lists excluded, received
            // items.
            MessengerInstance.Send(new ScanCompletedMessage(true, _lists.Values.Any(x => x.ScItems.Count > 0)));
        }

        private void Detach()
        {
            _scanning.ItemsExtracted -= OnItemsExtracted;
            _scanning.ScanStatusChanged -= OnScanStatusChanged;
            _scanning.MessageAttachmentUpdated -= OnMessageAttachmentUpdated;
            _scanning.ContactProfilePictureUpdated -= OnContactProfilePictureUpdated;
        }

        private void RaiseCounts()
        {
            // These are the derived properties the bindings read. A new one must be added here or
            // it will not refresh.
            foreach (var name in new[] { nameof(SelectedItemsCountInt), nameof(IsCurrentItemWithData), nameof(IsRecoverableDataTabSelected), nameof(SelectedItemsSize),
                nameof(CurrentItemsSize), nameof(TotalItemsSize), nameof(SelectedItemsSizeForRestore), nameof(CurrentItemsSizeForRestore), nameof(TotalItemsSizeForRestore) })
                RaisePropertyChanged(name);
        }
    }
}
