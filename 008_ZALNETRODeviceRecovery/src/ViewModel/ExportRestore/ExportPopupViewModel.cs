/*
 * Drives an export dialog over scan results. It gathers the ids of the items to export, asks an
 * export provider to write them to a chosen folder, and turns the provider's progress events into
 * one percentage for the view. ExecuteOnLoad fills in the scan results, the sizes, the format, the
 * target folder and the step, and it must run before Export. Export clears the per-export state,
 * picks PDF or non-PDF collection, attaches the matching progress handler, then moves CurrentStep
 * to Completion on success or back to the choice step on failure or cancellation. The fillers and
 * both progress handlers share _exportAllItems and _totalItemsForExportCount, so collection must
 * finish before the provider is called.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using ED.Shared;
using ED.Shared.Data;
using ED.Shared.ScanItems.Base;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.DeviceRecovery.Infrastructure;
using ZALNETRO.DeviceRecovery.ViewModel.ScanResults;
using ZALNETRO.Enums;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.ExportLib;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.UIComponents.Extensions;
using CommonServiceLocator;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using CheckBox = System.Windows.Controls.CheckBox;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using MessageBox = System.Windows.MessageBox;
using StackPanel = System.Windows.Controls.StackPanel;

namespace ZALNETRO.DeviceRecovery.ViewModel.ExportRestore
{
    /// <summary>
    /// Holds the bindable dialog state plus the pause, resume and cancel operations of
    /// IExportRestoreUtils. Those operations act on the export provider or on the cancellation
    /// source of the running export.
    /// </summary>
    public sealed class ExportPopupViewModel : CommonDialogViewModel, IExportRestoreUtils
    {
        private ExportSteps _currentStep;
        private ExportRestoreDataTypes _exportDataTypes;
        private ExportFormatType _exportFormatType;
        /// <summary>
        /// Stored half of CanExportCurrentTab. The getter also requires the current tab to hold
        /// data.
        /// </summary>
        private bool _canExportCurrentTab;
        private string _exportLocationPath;
        private ICommand _browseCommand;
        private ICommand _exportCommand;
        private ICommand _cancelExportCommand;
        private ICommand _openFolderCommand;
        private int _exportProgressValue;
        private string _exportTimeLeft;

        private string _selectedDataSize;
        private string _currentTabDataSize;
        private string _allDataSize;
        private string _exportedDataSize;

        private readonly IExportDataProvider _exportDataProvider;
        private readonly IDialogService _dialogService;
        private readonly RecoveryStateViewModel _recoveryStateViewModel;
        /// <summary>
        /// Folder handed to the provider and opened by OpenFolderCommand. SetDefaultExportPath and
        /// the browse command keep it matching ExportLocationPath.
        /// </summary>
        private DirectoryInfo _exportDirectoryInfo;
        /// <summary>
        /// Replaced by a new source at the start of each Export. Every provider call gets its
        /// token, and CancelTask cancels it.
        /// </summary>
        private CancellationTokenSource _cancellation;
        /// <summary>
        /// Number of ids counted for the whole export, tripled for PDF. It is the denominator of
        /// both progress handlers.
        /// </summary>
        private int _totalItemsForExportCount;
        /// <summary>
        /// Number of ids in the provider call now running. It weights that call's share of the
        /// whole bar.
        /// </summary>
        private int _currentItemsForExportCount;
        /// <summary>
        /// Last percentage reported by the running provider call, so each event adds only the
        /// increase since the one before. It is reset to 0 before each call.
        /// </summary>
        private decimal _currentStepPrevProgressValue;
        /// <summary>
        /// Running percentage across all calls. It is kept as a decimal so fractional shares add up
        /// before they are truncated to int for ExportProgressValue.
        /// </summary>
        private decimal _totalProgressValue;
        private bool _hasOperationSucceeded;
        /// <summary>
        /// True when All is exported. Every filter then takes items whatever their IsChecked state.
        /// </summary>
        private bool _exportAllItems;
        /// <summary>
        /// Per-type id arrays for the non-PDF path. A null array means that type is skipped; Export
        /// clears them all before collecting.
        /// </summary>
        private long[] photoIdsForExport;
        private long[] videoIdsForExport;
        private long[] contactIdsForExport;
        private long[] eventIdsForExport;
        private long[] noteIdsForExport;
        private long[] bheIdsForExport;
        private long[] callIdsForExport;
        private long[] messagesIdsForExport;
        private long[] whatsAppConversationIdsForExport;
        private long[] kikConversationIdsForExport;
        private long[] viberConversationIdsForExport; 
        private long[] messageAttachmentIdsForExport;
        private long[] whatsAppMessageAttachmentIdsForExport;

        /// <summary>
        /// Pin code text for the non-PDF path. It is exported only when it is neither null nor
        /// empty.
        /// </summary>
        private string restrictionPasscodeForExport;
        private bool _isOperationBusy;

        /// <summary>
        /// Taken from the shell view model on load. Several members cast it to
        /// ScanResultsViewModel.
        /// </summary>
        public IScanResultsViewModel ScanResults { get; private set; }

        public ExportSteps CurrentStep
        {
            get => _currentStep;
            set
            {
                this.Set(() => CurrentStep, ref _currentStep, value);
                // In this class, only this setter sets HasOperationSucceeded to true, and only
                // ExecuteOnLoad sets it back to false.
                if (value == ExportSteps.Completion)
                {
                    HasOperationSucceeded = true;
                }
            }
        }

        public bool HasOperationSucceeded
        {
            get => _hasOperationSucceeded;
            set => this.Set(() => HasOperationSucceeded, ref _hasOperationSucceeded, value);
        }

        public bool CanExportCurrentTab
        {
            // Reads the tab's data state on every get, so a format that allows the tab still
            // yields false when the current tab has no data.
            get => _canExportCurrentTab && ((ScanResultsViewModel)ScanResults).IsCurrentItemWithData;
            set => this.Set(() => CanExportCurrentTab, ref _canExportCurrentTab, value);
        }

        public ExportFormatType ExportFormatType
        {
            get => _exportFormatType;
            set
            {
                // Set returns false when the value is unchanged, and then the tab flag is not
                // recomputed.
                if (!this.Set(() => ExportFormatType, ref _exportFormatType, value))
                {
                    return;
                }

                SetCanExportCurrentTab();
            }
        }

        private void SetCanExportCurrentTab()
        {
            // VCF allows only the contacts tab; any other format allows the current tab. Example:
            // with format Vcf and the photos tab current, the flag is false.
            var canExportCurrentTab = ExportFormatType != ExportFormatType.Vcf
                || ((ScanResultsViewModel)ScanResults).CurrentItem is ScannedContactItemsViewModel;

            if (!canExportCurrentTab)
            {
                // Whenever the format rules out the current tab, the scope choice is switched to
                // Selected.
                ExportDataTypes = ExportRestoreDataTypes.Selected;
            }

            CanExportCurrentTab = canExportCurrentTab;
        }

        public ExportRestoreDataTypes ExportDataTypes
        {
            get => _exportDataTypes;
            set => this.Set(() => ExportDataTypes, ref _exportDataTypes, value);
        }

        /// <summary>
        /// The command is created on first read and cached in the field.
        /// </summary>
        public ICommand BrowseCommand =>
            _browseCommand ?? (_browseCommand = new RelayCommand(
                async () =>
                {
                    // The dialog opens at the present location. Its result is not read: only a
                    // non-empty SelectedPath changes anything, and then the bound path and the
                    // export directory are updated together.
                    var d = new FolderBrowserDialog();
                    d.SelectedPath = ExportLocationPath;
                    d.ShowDialog();
                    if (!string.IsNullOrEmpty(d.SelectedPath))
                    {
                        ExportLocationPath = d.SelectedPath;
                        _exportDirectoryInfo = new DirectoryInfo(ExportLocationPath);
                    }
                }));

        public ICommand OpenFolderCommand =>
            _openFolderCommand ?? (_openFolderCommand = new RelayCommand(
                () =>
                {
                    try
                    {
                        // Opens Explorer on the export folder. Any exception from starting it is
                        // swallowed and the dialog stays as it is.
                        Process.Start("explorer.exe", _exportDirectoryInfo.FullName);
                    }
                    catch
                    {
                        // ignored
                    }
                }));

        public async Task<bool> Export()
        {
            // The busy flag and the Progress step are set before any work, so the view switches to
            // the progress page first. The finally block clears the busy flag on every exit.
            IsOperationBusy = true;
            CurrentStep = ExportSteps.Progress;

            // A fresh source for each export, so a cancelled earlier export does not cancel this
            // one.
            _cancellation = new CancellationTokenSource();

            // Ids are collected anew for each export, so an earlier export's types are not sent again.
            photoIdsForExport = videoIdsForExport = contactIdsForExport = eventIdsForExport = noteIdsForExport = bheIdsForExport = callIdsForExport = null;
            messagesIdsForExport = whatsAppConversationIdsForExport = kikConversationIdsForExport = viberConversationIdsForExport = null;
            messageAttachmentIdsForExport = whatsAppMessageAttachmentIdsForExport = null;
            restrictionPasscodeForExport = null;
            // The fillers' filters read this flag, so it must be set before any ids are collected.
            _exportAllItems = ExportDataTypes == ExportRestoreDataTypes.All;
            // The counters and the bar restart at zero because the fillers add to the total
            // instead of assigning it.
            _totalItemsForExportCount = 0;
            _totalProgressValue = 0;
            ExportProgressValue = 0;

            _logger.Info($"Export starts. ExportRestoreDataTypes - {ExportDataTypes}, ExportFormatType - {_exportFormatType}.");

            try
            {
                // PDF builds one dictionary of ids and makes a single provider call, which reports
                // steps done. The other formats make one call per type, which report percentages.
                // Each path therefore gets its own progress handler.
                if (_exportFormatType == ExportFormatType.Pdf)
                {
                    _exportDataProvider.ExportProgressUpdated += ExportPdfProgressUpdated;
                    await ExportDataToPdf();
                }
                else
                {
                    _exportDataProvider.ExportProgressUpdated += ExportProgressUpdated;
                    await ExportData();
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation goes back to the choice step through CancelTask and returns false
                // without a notification.
                CancelTask();
                return false;
            }
            catch (Exception ex)
            {
                // Any other failure, including one raised while ids are collected, is logged and
                // shown to the user. The dialog then returns to the choice step.
                _logger.Info("Export failed.");
                _logger.Error(ex, "Error while calling service");
                await _dialogService.ShowNotificationBoxAsync(_logger, this, "Export failed.");
                CurrentStep = ExportSteps.ExportDataTypeChoice;
                return false;
            }
            finally
            {
                // Both handlers are detached whichever format ran, so a later export with the
                // other format does not receive its progress twice.
                _exportDataProvider.ExportProgressUpdated -= ExportProgressUpdated;
                _exportDataProvider.ExportProgressUpdated -= ExportPdfProgressUpdated;
                IsOperationBusy = false;
            }

            _logger.Info("Export successfully finished, woohoo =)");

            // The completion page shows the size string that matches the chosen scope. These sizes
            // were captured when the dialog loaded.
            switch (ExportDataTypes)
            {
                case ExportRestoreDataTypes.All:
                { ExportedDataSize = AllDataSize; break; }
                case ExportRestoreDataTypes.Current:
                { ExportedDataSize = CurrentTabDataSize; break; }
                case ExportRestoreDataTypes.Selected:
                { ExportedDataSize = SelectedDataSize; break; }
                default: { break; }
            }

            CurrentStep = ExportSteps.Completion;

            return true;
        }

        public string ExportLocationPath
        {
            get => _exportLocationPath;
            set => this.Set(() => ExportLocationPath, ref _exportLocationPath, value);
        }

        public int ExportProgressValue
        {
            get => _exportProgressValue;
            set => this.Set(() => ExportProgressValue, ref _exportProgressValue, value);
        }

        public string SelectedDataSize
        {
            get => _selectedDataSize;
            set => this.Set(() => SelectedDataSize, ref _selectedDataSize, value);
        }

        public string CurrentTabDataSize
        {
            get => _currentTabDataSize;
            set => this.Set(() => CurrentTabDataSize, ref _currentTabDataSize, value);
        }

        public string AllDataSize
        {
            get => _allDataSize;
            set => this.Set(() => AllDataSize, ref _allDataSize, value);
        }

        public string ExportedDataSize
        {
            get => _exportedDataSize;
            set => this.Set(() => ExportedDataSize, ref _exportedDataSize, value);
        }

        /// <summary>
        /// Maps each display label to a format.
        /// </summary>
        public Dictionary<string, ExportFormatType> ExportFormatOptions { get; } = new Dictionary<string, ExportFormatType>
        {
            {".CSV", ExportFormatType.Csv},
            {".XML", ExportFormatType.Xml},
            {".VCF", ExportFormatType.Vcf},
            {".PDF", ExportFormatType.Pdf},
            {".XLSX", ExportFormatType.Xlsx},
        };


        /// <summary>
        /// Only stores the services. The scan results and defaults are filled in later by
        /// ExecuteOnLoad, so members that read ScanResults work only after loading.
        /// </summary>
        public ExportPopupViewModel(ILogger logger, IExportDataProvider exportDataProvider,
            RecoveryStateViewModel recoveryStateViewModel, IDialogService dialogService)
            : base(logger)
        {
            _exportDataProvider = exportDataProvider;
            _recoveryStateViewModel = recoveryStateViewModel;
            _dialogService = dialogService;

            IsOperationBusy = false;
        }

        protected override async Task ExecuteOnLoad()
        {
            await base.ExecuteOnLoad();

            // The scan results come from the shell view model, resolved through the service
            // locator rather than passed to the constructor.
            var shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();
            ScanResults = shellViewModel.ScanResults;

            // ScanResults is assigned above because the format setter below may call
            // SetCanExportCurrentTab, which reads the current tab.
            ExportDataTypes = ExportRestoreDataTypes.Selected;
            ExportFormatType = ExportFormatType.Csv;

            SelectedDataSize = ScanResults.SelectedItemsSize;
            CurrentTabDataSize = ScanResults.CurrentItemsSize;
            AllDataSize = ScanResults.TotalItemsSize;

            // Starts at the user's Personal folder and sets the export directory to match.
            SetDefaultExportPath();

            // Called explicitly because the format setter skips this call when the format was
            // already Csv.
            SetCanExportCurrentTab();
            CurrentStep = ExportSteps.ExportDataTypeChoice;

            // Counters start from zero on each opening (Export also resets them per export).
            ExportProgressValue = 0;
            _totalItemsForExportCount = 0;
            _currentItemsForExportCount = 0;
            _totalProgressValue = 0;
            HasOperationSucceeded = false;
        }

        private async Task ExportData()
        {
            switch (ExportDataTypes)
            {
                case ExportRestoreDataTypes.Current:
                {
                    // Current exports only the tab's own item view model and does not expand its
                    // children.
                    FillExportIds(ScanResults.CurrentItem);
                    break;
                }
                case ExportRestoreDataTypes.Selected:
                case ExportRestoreDataTypes.All:
                {
                    // Selected and All take the same path: Selected collects the items whose
                    // IsChecked is true, All every item. Groups with children are expanded one
                    // level. A childless group is taken only when it is the restriction code, which
                    // is itself the item.
                    foreach (var scanItems in ScanResults.Items)
                    {
                        if (scanItems.Items.Count > 0)
                        {
                            foreach (var childScanItems in scanItems.Items)
                            {
                                FillExportIds(childScanItems);
                            }
                        }
                        else if (scanItems.Type == typeof(RestrictionCode))
                        {
                            FillExportIds(scanItems);
                        }
                    }
                    break;
                }
            }

            // Runs after all ids are collected, so _totalItemsForExportCount is complete before
            // the first progress event divides by it.
            await DoExportData();
        }

        private async Task DoExportData()
        {
            // The same check sits between all the provider calls below. A cancel ends the method
            // before the next type starts; within a call only the token passed to the provider
            // applies.
            if (_cancellation.IsCancellationRequested)
            {
                return;
            }

            _logger.Info("Ids for export filled, sending request to the service.");

            // Types are exported one call at a time in this order: photos, videos, contacts,
            // events, notes, browser history, calls, messages, WhatsApp, Kik, Viber, SMS
            // attachments, WhatsApp attachments, then the passcode.
            if (photoIdsForExport != null)
            {
                // Before each call the previous-progress value goes back to 0 and the item count
                // is switched, so this call's progress events are weighted by its own size.
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = photoIdsForExport.Length;

                _logger.Info("Calling ExportPhotos...");
                await _exportDataProvider.ExportPhotos(
                    _recoveryStateViewModel.ScanDescription,
                    photoIdsForExport,
                    _exportFormatType,
                    _exportDirectoryInfo,
                    _cancellation.Token);
                _logger.Info("Finished ExportPhotos");
            }

            if (_cancellation.IsCancellationRequested)
            {
                return;
            }

            if (videoIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = videoIdsForExport.Length;

                _logger.Info("Calling ExportVideos...");
                await _exportDataProvider.ExportVideos(
                    _recoveryStateViewModel.ScanDescription,
                    videoIdsForExport.ToArray(),
                    _exportFormatType,
                    _exportDirectoryInfo,
                    _cancellation.Token);
                _logger.Info("Finished ExportVideos");
            }

            if (_cancellation.IsCancellationRequested)
            {
                return;
            }

            if (contactIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = contactIdsForExport.Length;

                _logger.Info("Calling ExportContacts...");
                await _exportDataProvider.ExportContacts(
                    _recoveryStateViewModel.ScanDescription,
                    contactIdsForExport.ToArray(),
                    _exportFormatType,
                    _exportDirectoryInfo,
                    _cancellation.Token);
                _logger.Info("Finished ExportContacts");
            }

            if (_cancellation.IsCancellationRequested)
            {
                return;
            }

            if (eventIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = eventIdsForExport.Length;

                _logger.Info("Calling ExportEvents...");
                await _exportDataProvider.ExportEvents(
                    _recoveryStateViewModel.ScanDescription,
                    eventIdsForExport.ToArray(),
                    _exportFormatType,
                    _exportDirectoryInfo,
                    _cancellation.Token);
                _logger.Info("Finished ExportEvents");
            }

            if (_cancellation.IsCancellationRequested)
            {
                return;
            }

            if (noteIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = noteIdsForExport.Length;

                _logger.Info("Calling ExportNotes...");
                await _exportDataProvider.ExportNotes(
                    _recoveryStateViewModel.ScanDescription,
                    noteIdsForExport.ToArray(),
                    _exportFormatType,
                    _exportDirectoryInfo,
                    _cancellation.Token);
                _logger.Info("Finished ExportNotes");
            }

            if (_cancellation.IsCancellationRequested)
            {
                return;
            }

            if (bheIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = bheIdsForExport.Length;

                _logger.Info("Calling ExportBrowserHistoryEntries...");
                await _exportDataProvider.ExportBrowserHistoryEntries(
                    _recoveryStateViewModel.ScanDescription,
                    bheIdsForExport.ToArray(),
                    _exportFormatType,
                    _exportDirectoryInfo,
                    _cancellation.Token);
                _logger.Info("Finished ExportBrowserHistoryEntries");
            }

            if (_cancellation.IsCancellationRequested)
            {
                return;
            }

            if (callIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = callIdsForExport.Length;

                _logger.Info("Calling ExportCalls...");
                await _exportDataProvider.ExportCalls(
                    _recoveryStateViewModel.ScanDescription,
                    callIdsForExport.ToArray(),
                    _exportFormatType,
                    _exportDirectoryInfo,
                    _cancellation.Token);
                _logger.Info("Finished ExportCalls");
            }

            if (_cancellation.IsCancellationRequested)
            {
                return;
            }

            if (messagesIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = messagesIdsForExport.Length;

                _logger.Info("Calling ExportConversation...");
                await _exportDataProvider.ExportMessages(
                    _recoveryStateViewModel.ScanDescription,
                    messagesIdsForExport.ToArray(),
                    _exportFormatType,
                    _exportDirectoryInfo,
                    _cancellation.Token);
                _logger.Info("Finished ExportConversation");
            }

            if (_cancellation.IsCancellationRequested)
            {
                return;
            }

            if (whatsAppConversationIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = whatsAppConversationIdsForExport.Length;

                _logger.Info("Calling WhatsAppExportConversation...");
                await _exportDataProvider.ExportWhatsappConversations(
                    _recoveryStateViewModel.ScanDescription,
                    whatsAppConversationIdsForExport.ToArray(),
                    _exportFormatType,
                    _exportDirectoryInfo,
                    _cancellation.Token);
                _logger.Info("Finished WhatsAppExportConversation");
            }

            if (_cancellation.IsCancellationRequested)
            {
                return;
            }

            if (kikConversationIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = kikConversationIdsForExport.Length;

                _logger.Info("Calling KikExportConversation...");
                await _exportDataProvider.ExportKikMessages(
                    _recoveryStateViewModel.ScanDescription,
                    kikConversationIdsForExport.ToArray(),
                    _exportFormatType,
                    _exportDirectoryInfo,
                    _cancellation.Token);
                _logger.Info("Finished KikExportConversation");
            }

            if (_cancellation.IsCancellationRequested)
            {
                return;
            }

            if (viberConversationIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = viberConversationIdsForExport.Length;

                _logger.Info("Calling ViberExportConversation...");
                await _exportDataProvider.ExportViberMessages(
                    _recoveryStateViewModel.ScanDescription,
                    viberConversationIdsForExport.ToArray(),
                    _exportFormatType,
                    _exportDirectoryInfo,
                    _cancellation.Token);
                _logger.Info("Finished ViberExportConversation");
            }

            if (_cancellation.IsCancellationRequested)
            {
                return;
            }

            if (messageAttachmentIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = messageAttachmentIdsForExport.Length;

                _logger.Info("Calling ExportConversationAttachment...");
                // Both attachment kinds use the same provider method. The element type passed
                // first selects SMS or WhatsApp attachments.
                await _exportDataProvider.ExportAttachments(
                    typeof(SmsAttachment),
                    _recoveryStateViewModel.ScanDescription,
                    messageAttachmentIdsForExport.ToArray(),
                    _exportFormatType,
                    _exportDirectoryInfo,
                    _cancellation.Token);
                _logger.Info("Finished ExportConversationAttachment");
            }

            if (_cancellation.IsCancellationRequested)
            {
                return;
            }

            if (whatsAppMessageAttachmentIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = whatsAppMessageAttachmentIdsForExport.Length;

                _logger.Info("Calling WhatsAppExportConversationAttachment...");
                await _exportDataProvider.ExportAttachments(
                    typeof(WhatsappAttachment),
                    _recoveryStateViewModel.ScanDescription,
                    whatsAppMessageAttachmentIdsForExport.ToArray(),
                    _exportFormatType,
                    _exportDirectoryInfo,
                    _cancellation.Token);
                _logger.Info("Finished WhatsAppExportConversationAttachment");
            }

            if (_cancellation.IsCancellationRequested)
            {
                return;
            }

            if (!string.IsNullOrEmpty(restrictionPasscodeForExport))
            {
                _currentStepPrevProgressValue = 0;
                // The passcode counts as one item, matching the single increment FillExportIds
                // made for it.
                _currentItemsForExportCount = 1;

                _logger.Info("Calling RestrictionPasscodeExport...");
                await _exportDataProvider.ExportRestrictionCode(
                    restrictionPasscodeForExport,
                    _recoveryStateViewModel.ScanDescription,
                    _exportFormatType,
                    _exportDirectoryInfo,
                    _cancellation.Token);
                _logger.Info("Finished RestrictionPasscodeExport");
            }
        }

        /// <summary>
        /// Fills at most the id field that matches the group's Type and adds its count to the
        /// total. An item counts when All is exported or its IsChecked is true; a null or false
        /// IsChecked leaves it out.
        /// </summary>
        private void FillExportIds(ScanItemsViewModelBase scanItems)
        {
            if (scanItems.Type == typeof(Photo))
            {
                // Example: with Selected, a photo group of five items of which two are checked
                // gives an array of those two ids and adds 2 to the total.
                var photos = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();

                // A scan item's Type matches at most one branch, so returning here only skips this
                // type. The field stays null (Export clears them); DoExportData skips null arrays.
                if (!photos.Any())
                {
                    return;
                }

                photoIdsForExport = photos
                    .Select(vm => vm.Item.Id)
                    .ToArray();

                // The total accumulates across every FillExportIds call of one export and is reset
                // when an export starts. It is the denominator of the weighting in
                // ExportProgressUpdated.
                _totalItemsForExportCount += photoIdsForExport.Length;
            }
            if (scanItems.Type == typeof(Video))
            {
                var videos = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();

                if (!videos.Any())
                {
                    return;
                }

                videoIdsForExport = videos.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += videoIdsForExport.Length;
            }
            if (scanItems.Type == typeof(Contact))
            {
                var contacts = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();

                if (!contacts.Any())
                {
                    return;
                }

                contactIdsForExport = contacts.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += contactIdsForExport.Length;
            }
            if (scanItems.Type == typeof(Event))
            {
                var events = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();

                if (!events.Any())
                {
                    return;
                }

                eventIdsForExport = events.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += eventIdsForExport.Length;
            }
            if (scanItems.Type == typeof(Note))
            {
                var notes = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();

                if (!notes.Any())
                {
                    return;
                }

                noteIdsForExport = notes.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += noteIdsForExport.Length;
            }
            if (scanItems.Type == typeof(BrowserHistoryEntry))
            {
                var bhe = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();

                if (!bhe.Any())
                {
                    return;
                }

                bheIdsForExport = bhe.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += bheIdsForExport.Length;
            }
            if (scanItems.Type == typeof(Call))
            {
                var calls = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();

                if (!calls.Any())
                {
                    return;
                }

                callIdsForExport = calls.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += callIdsForExport.Length;
            }
            if (scanItems.Type == typeof(SmsAttachment))
            {
                var smsAttachments = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();

                if (!smsAttachments.Any())
                {
                    return;
                }

                messageAttachmentIdsForExport = smsAttachments.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += messageAttachmentIdsForExport.Length;
            }
            if (scanItems.Type == typeof(WhatsappAttachment))
            {
                var whatsappAttachments = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();

                if (!whatsappAttachments.Any())
                {
                    return;
                }

                whatsAppMessageAttachmentIdsForExport = whatsappAttachments.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += whatsAppMessageAttachmentIdsForExport.Length;
            }
            if (scanItems.Type == typeof(Conversation))
            {
                // Conversations contribute the ids of their included children, not of the
                // conversations themselves. Example: two conversations with 3 and 2 checked
                // messages give five ids. The query is deferred, so Any, ToArray and Count each
                // run it over the children again.
                var messages = scanItems.AllScanItems
                    .SelectMany(vm => vm.AllChildren.Where(child => _exportAllItems || child.IsChecked == true))
                    .Select(vm => vm.Item.Id);

                if (!messages.Any())
                {
                    return;
                }

                messagesIdsForExport = messages.ToArray();
                _totalItemsForExportCount += messages.Count();
            }
            if (scanItems.Type == typeof(WhatsappConversation))
            {
                var WhatsAppMessages = scanItems.AllScanItems
                    .SelectMany(vm => vm.AllChildren.Where(child => _exportAllItems || child.IsChecked == true))
                    .Select(vm => vm.Item.Id);

                if (!WhatsAppMessages.Any())
                {
                    return;
                }

                whatsAppConversationIdsForExport = WhatsAppMessages.ToArray();
                _totalItemsForExportCount += WhatsAppMessages.Count();
            }
            if (scanItems.Type == typeof(KikConversation))
            {
                var kik = scanItems.AllScanItems
                    .SelectMany(vm => vm.AllChildren.Where(child => _exportAllItems || child.IsChecked == true))
                    .Select(vm => vm.Item.Id);

                if (!kik.Any())
                {
                    return;
                }

                kikConversationIdsForExport = kik.ToArray();
                _totalItemsForExportCount += kik.Count();
            }
            if (scanItems.Type == typeof(ViberConversation))
            {
                var viber = scanItems.AllScanItems
                    .SelectMany(vm => vm.AllChildren.Where(child => _exportAllItems || child.IsChecked == true))
                    .Select(vm => vm.Item.Id);

                if (!viber.Any())
                {
                    return;
                }

                viberConversationIdsForExport = viber.ToArray();
                _totalItemsForExportCount += viber.Count();
            }
            // Unlike the other types, an unchecked passcode does not return early; the branch
            // simply adds nothing.
            if (scanItems.Type == typeof(RestrictionCode))
            {
                // This cast holds only for the restriction code view model. Its pin code is taken
                // as text here.
                var restriction = (ScanRestrictionCodeReportViewModel)scanItems;

                // IsChecked is a nullable bool. Unless All is exported, both null and false leave
                // the passcode out; only true includes it.
                if (_exportAllItems || restriction.IsChecked != null)
                {
                    if (_exportAllItems || restriction.IsChecked.Value)
                    {
                        restrictionPasscodeForExport = restriction.PinCode;
                        _totalItemsForExportCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Collects the ids into one dictionary keyed by scan type, then hands the dictionary to
        /// the provider in a single call.
        /// </summary>
        private async Task ExportDataToPdf()
        {
            var exportItemIds = new Dictionary<Tuple<ScanType, Type>, long[]>();

            switch (ExportDataTypes)
            {
                case ExportRestoreDataTypes.Current:
                {
                    FillPdfExportIds(ScanResults.CurrentItem, exportItemIds);
                    break;
                }
                case ExportRestoreDataTypes.Selected:
                case ExportRestoreDataTypes.All:
                {
                    // Walks the same groups as the non-PDF path. The cancel check sits inside the
                    // child loop, so a cancel during collection returns before the provider is
                    // called.
                    foreach (var scanItems in ScanResults.Items)
                    {
                        if (scanItems.Items.Count > 0)
                        {
                            foreach (var childScanItems in scanItems.Items)
                            {
                                if (_cancellation.IsCancellationRequested)
                                {
                                    return;
                                }

                                FillPdfExportIds(childScanItems, exportItemIds);
                            }
                        }
                        else if (scanItems.Type == typeof(RestrictionCode))
                        {
                            FillPdfExportIds(scanItems, exportItemIds);
                        }
                    }
                    break;
                }
            }

            // The provider reports three steps per id (read, laid out, written); ExportPdfProgressUpdated
            // divides by this tripled count.
            _totalItemsForExportCount *= 3;

            _logger.Info("Ids for pdf export filled, sending request to the service.");

            // By now the total is tripled. For example, 4 photos and 6 contacts give 10 ids and a
            // total of 30 steps.
            await _exportDataProvider.ExportDataToPdf(
                _recoveryStateViewModel.ScanDescription,
                exportItemIds,
                _exportDirectoryInfo,
                _cancellation.Token);
        }

        /// <summary>
        /// Uses the same filters as FillExportIds, but the ids go into the shared dictionary under
        /// a (ScanType, Type) key instead of into fields. Dictionary.Add throws on a repeated key,
        /// so each key can be filled only once per export; that exception reaches Export's failure
        /// handling.
        /// </summary>
        private void FillPdfExportIds(ScanItemsViewModelBase scanItems, IDictionary<Tuple<ScanType, Type>, long[]> ids)
        {
            if (scanItems.Type == typeof(Photo))
            {
                var photos = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();

                if (!photos.Any())
                {
                    return;
                }

                var photoIdsForExport = photos
                    .Select(vm => vm.Item.Id)
                    .ToArray();

                _totalItemsForExportCount += photoIdsForExport.Length;
                // The second key element is null for plain item types; only attachments set it.
                ids.Add(new Tuple<ScanType, Type>(ScanType.Photo, null), photoIdsForExport);
            }
            if (scanItems.Type == typeof(Video))
            {
                var videos = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();

                if (!videos.Any())
                {
                    return;
                }

                var videoIdsForExport = videos.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += videoIdsForExport.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Video, null), videoIdsForExport);
            }
            if (scanItems.Type == typeof(Contact))
            {
                var contacts = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();

                if (!contacts.Any())
                {
                    return;
                }

                var contactIdsForExport = contacts.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += contactIdsForExport.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Contacts, null), contactIdsForExport);
            }
            if (scanItems.Type == typeof(Event))
            {
                var events = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();

                if (!events.Any())
                {
                    return;
                }

                var eventIdsForExport = events.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += eventIdsForExport.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Calendar, null), eventIdsForExport);
            }

            if (scanItems.Type == typeof(Note))
            {
                var notes = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();

                if (!notes.Any())
                {
                    return;
                }

                var noteIdsForExport = notes.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += noteIdsForExport.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Notes, null), noteIdsForExport);
            }
            if (scanItems.Type == typeof(BrowserHistoryEntry))
            {
                var bhe = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();

                if (!bhe.Any())
                {
                    return;
                }

                var bheIdsForExport = bhe.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += bheIdsForExport.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.InternetHistory, null), bheIdsForExport);
            }
            if (scanItems.Type == typeof(Call))
            {
                var calls = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();

                if (!calls.Any())
                {
                    return;
                }

                var callIdsForExport = calls.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += callIdsForExport.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.CallHistory, null), callIdsForExport);
            }
            // As in FillExportIds, this key holds message ids. It sits under ScanType.Messages
            // with a null type, apart from the SMS attachment key.
            if (scanItems.Type == typeof(Conversation))
            {
                var messages = scanItems.AllScanItems
                    .SelectMany(vm => vm.AllChildren.Where(child => _exportAllItems || child.IsChecked == true))
                    .Select(vm => vm.Item.Id);

                if (!messages.Any())
                {
                    return;
                }

                _totalItemsForExportCount += messages.Count();
                ids.Add(new Tuple<ScanType, Type>(ScanType.Messages, null), messages.ToArray());
            }
            if (scanItems.Type == typeof(WhatsappConversation))
            {
                var WhatsAppMessages = scanItems.AllScanItems
                    .SelectMany(vm => vm.AllChildren.Where(child => _exportAllItems || child.IsChecked == true))
                    .Select(vm => vm.Item.Id);

                if (!WhatsAppMessages.Any())
                {
                    return;
                }

                _totalItemsForExportCount += WhatsAppMessages.Count();
                ids.Add(new Tuple<ScanType, Type>(ScanType.WhatsApp, null), WhatsAppMessages.ToArray());
            }
            if (scanItems.Type == typeof(KikConversation))
            {
                var kik = scanItems.AllScanItems
                    .SelectMany(vm => vm.AllChildren.Where(child => _exportAllItems || child.IsChecked == true))
                    .Select(vm => vm.Item.Id);

                if (!kik.Any())
                {
                    return;
                }

                _totalItemsForExportCount += kik.Count();
                ids.Add(new Tuple<ScanType, Type>(ScanType.Kik, null), kik.ToArray());
            }
            if (scanItems.Type == typeof(ViberConversation))
            {
                var viber = scanItems.AllScanItems
                    .SelectMany(vm => vm.AllChildren.Where(child => _exportAllItems || child.IsChecked == true))
                    .Select(vm => vm.Item.Id);

                if (!viber.Any())
                {
                    return;
                }

                _totalItemsForExportCount += viber.Count();
                ids.Add(new Tuple<ScanType, Type>(ScanType.Viber, null), viber.ToArray());
            }

            if (scanItems.Type == typeof(SmsAttachment))
            {
                var smsAttachments = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();

                if (!smsAttachments.Any())
                {
                    return;
                }

                var messageAttachmentIdsForExport = smsAttachments.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += messageAttachmentIdsForExport.Length;
                // Attachments share ScanType.Messages with SMS messages. The second tuple element keeps
                // the keys apart: (Messages, null) holds messages and (Messages, SmsAttachment) holds these.
                ids.Add(new Tuple<ScanType, Type>(ScanType.Messages, typeof(SmsAttachment)), messageAttachmentIdsForExport);
            }
            if (scanItems.Type == typeof(WhatsappAttachment))
            {
                var whatsappAttachments = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();

                if (!whatsappAttachments.Any())
                {
                    return;
                }

                var whatsAppMessageAttachmentIdsForExport = whatsappAttachments.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += whatsAppMessageAttachmentIdsForExport.Length;
                // This is also under ScanType.Messages. typeof(WhatsappAttachment) separates it from
                // the SMS attachment key.
                ids.Add(new Tuple<ScanType, Type>(ScanType.Messages, typeof(WhatsappAttachment)),
                    whatsAppMessageAttachmentIdsForExport);
            }
            if (scanItems.Type == typeof(RestrictionCode))
            {
                var restriction = (ScanRestrictionCodeReportViewModel)scanItems;

                if (_exportAllItems || restriction.IsChecked != null)
                {
                    if (_exportAllItems || restriction.IsChecked.Value)
                    {
                        // The pin text is parsed to a long so it fits the id arrays. Text that is
                        // not an integer makes long.Parse throw, and Export reports that as a
                        // failed export.
                        var pinCode = long.Parse(restriction.PinCode);
                        _totalItemsForExportCount++;
                        ids.Add(new Tuple<ScanType, Type>(ScanType.RestrictionCode, null), new[] { pinCode });
                    }
                }
            }
        }

        /// <summary>
        /// Turns the running call's percentage into that call's share of the whole bar and adds it
        /// to the running total.
        /// </summary>
        private void ExportProgressUpdated(object sender, ExportProgressUpdatedEventArgs progressUpdatedEventArgs)
        {
            _logger.Info($"Service reported progress: {progressUpdatedEventArgs.Progress}");

            // Example: 100 ids in total, 40 of them photos. A report of 50 adds (50 − 0) / 100 ×
            // 40 / 100 × 100 = 20, and a later report of 100 adds another 20. The 60 videos then
            // add up to 60, which brings the bar to 100.
            _totalProgressValue += ((progressUpdatedEventArgs.Progress - _currentStepPrevProgressValue) / 100)
                                   * _currentItemsForExportCount / _totalItemsForExportCount * 100;

             // Stored so the next event of the same call adds only the increase.
             _currentStepPrevProgressValue = progressUpdatedEventArgs.Progress;
            // The cast to int truncates, so 39.9 shows as 39.
            ExportProgressValue = (int)_totalProgressValue;
        }

        /// <summary>
        /// Handler for the PDF path. The provider reports a running count of steps, so the bar is
        /// set directly instead of being accumulated.
        /// </summary>
        private void ExportPdfProgressUpdated(object sender, ExportProgressUpdatedEventArgs progressUpdatedEventArgs)
        {
            _logger.Info($"Service reported pdf progress: {progressUpdatedEventArgs.Progress}");
            // The provider counts steps done; the bar shows them as a share of the tripled total.
            ExportProgressValue = (int)(progressUpdatedEventArgs.Progress / _totalItemsForExportCount * 100);
        }

        private void SetDefaultExportPath()
        {
            // SpecialFolder.Personal is the user's documents folder on Windows.
            ExportLocationPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            _exportDirectoryInfo = new DirectoryInfo(ExportLocationPath);
        }

        /// <summary>
        /// Set true at the start of Export and false in its finally block.
        /// </summary>
        public bool IsOperationBusy
        {
            get => _isOperationBusy;
            set => this.Set(() => IsOperationBusy, ref _isOperationBusy, value);
        }

        /// <summary>
        /// Pause and Resume go straight to the provider and leave the cancellation source and the
        /// progress state as they are.
        /// </summary>
        public void Pause()
        {
            _exportDataProvider.Pause();
        }

        public void Resume()
        {
            _exportDataProvider.Resume();
        }

        /// <summary>
        /// Moves the dialog back to the choice step, then cancels the running export's token.
        /// Export also calls this when a cancellation exception surfaces, so it may run on a source
        /// that is already cancelled; Cancel then has no further effect.
        /// </summary>
        public void CancelTask()
        {
            _logger.Info("Export cancelled.");
            CurrentStep = ExportSteps.ExportDataTypeChoice;
            _cancellation.Cancel();
        }
    }
}
