/*
 * Drives a dialog that exports scan results to a PDF file through IExportDataProvider.
 * ExecuteOnLoad must run first: it takes ScanResults from the shell and resets the scope, format,
 * sizes, path and progress. PrintToPdf then switches to the Progress step and has ExportDataToPdf
 * and FillPdfExportIds build a map of item ids keyed by scan type. It sends that map to the
 * provider, whose progress events drive ExportProgressValue. The token source, the item count and
 * the all-items flag are shared fields that are rebuilt on each export. CancelTask cancels that
 * token and returns to the choice step, while Pause and Resume pass straight through to the
 * provider.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CommonServiceLocator;
using ED.Shared.Data;
using ED.Shared.ScanItems.Base;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.DeviceRecovery.Infrastructure;
using ZALNETRO.DeviceRecovery.ViewModel.Popups;
using ZALNETRO.DeviceRecovery.ViewModel.ScanResults;
using ZALNETRO.Enums;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.ExportLib;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.UIComponents;
using ZALNETRO.UIComponents.Extensions;
using MvvmDialogs;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.ExportRestore
{
    /// <summary>
    /// The PrintToPdfPopupViewModel.
    /// </summary>
    public sealed class PrintToPdfPopupViewModel : CommonDialogViewModel, IExportRestoreUtils
    {
        /// <summary>
        /// Selects which stage of the dialog is shown. Setting it to Completion also forces the
        /// progress to 100 and marks the run as successful.
        /// </summary>
        private ExportSteps _currentStep;
        private ExportRestoreDataTypes _exportDataTypes;
        private ExportFormatType _exportFormatType;
        private bool _canExportCurrentTab;
        private string _exportLocationPath;
        private ICommand _browseCommand;
        private int _exportProgressValue;
        private string _selectedDataSize;
        private string _currentTabDataSize;
        private string _allDataSize;
        private string _exportedDataSize;
        private readonly IExportDataProvider _exportDataProvider;
        private readonly IDialogService _dialogService;
        private readonly RecoveryStateViewModel _recoveryStateViewModel;
        /// <summary>
        /// Created anew by each PrintToPdf call. Its token is checked while ids are collected and
        /// is also passed to the provider.
        /// </summary>
        private CancellationTokenSource _cancellation;
        private DirectoryInfo _exportDirectoryInfo;
        /// <summary>
        /// Sum of the ids added by FillPdfExportIds, tripled before the request is sent. It is the
        /// divisor for progress events.
        /// </summary>
        private int _totalItemsForExportCount;
        private decimal _totalProgressValue;
        private bool _hasOperationSucceeded;
        private DateTime _exportStartTime;
        private bool _isOperationBusy;
        /// <summary>
        /// Set from the chosen scope at the start of each export. When true, the filters in
        /// FillPdfExportIds ignore checkbox state.
        /// </summary>
        private bool _exportAllItems;

        /// <summary>
        /// Gets ScanResults.
        /// </summary>
        public IScanResultsViewModel ScanResults { get; private set; }

        /// <summary>
        /// Gets or sets CurrentStep.
        /// </summary>
        public ExportSteps CurrentStep
        {
            get => _currentStep;
            set
            {
                // Raises the change notification first, so bindings see the new step before the
                // completion side effects run.
                Set(() => CurrentStep, ref _currentStep, value);
                if (value == ExportSteps.Completion)
                {
                    // The last reported progress may fall short of 100, so Completion pins the bar
                    // full whatever the provider reported.
                    ExportProgressValue = 100;
                    HasOperationSucceeded = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets HasOperationSucceeded.
        /// </summary>
        public bool HasOperationSucceeded
        {
            get => _hasOperationSucceeded;
            set => Set(() => HasOperationSucceeded, ref _hasOperationSucceeded, value);
        }

        /// <summary>
        /// Gets or sets CanExportCurrentTab.
        /// </summary>
        public bool CanExportCurrentTab
        {
            // The stored flag is combined with the live IsCurrentItemWithData. A stored true still
            // reads false when the current tab holds no data. The cast requires ScanResults to be
            // a ScanResultsViewModel.
            get => _canExportCurrentTab && ((ScanResultsViewModel)ScanResults).IsCurrentItemWithData;
            set => Set(() => CanExportCurrentTab, ref _canExportCurrentTab, value);
        }

        /// <summary>
        /// Gets or sets ExportFormatType.
        /// </summary>
        public ExportFormatType ExportFormatType
        {
            get => _exportFormatType;
            set
            {
                // Set returns false when the value is unchanged, so the tab check reruns only on a
                // real format change.
                if (!Set(() => ExportFormatType, ref _exportFormatType, value))
                {
                    return;
                }

                SetCanExportCurrentTab();
            }
        }

        private void SetCanExportCurrentTab()
        {
            // Every format except Html may export the current tab. Html may do so only when the
            // current tab is the contacts view. For example, Html with a photos tab current gives
            // false.
            var canExportCurrentTab = ExportFormatType != ExportFormatType.Html || ((ScanResultsViewModel)ScanResults).CurrentItem is ScannedContactItemsViewModel;

            if (!canExportCurrentTab)
            {
                // Switches the scope away from Current when that scope becomes unavailable, so the
                // dialog cannot keep a scope it can no longer export.
                ExportDataTypes = ExportRestoreDataTypes.Selected;
            }

            CanExportCurrentTab = canExportCurrentTab;
        }

        /// <summary>
        /// Gets or sets ExportDataType.
        /// </summary>
        public ExportRestoreDataTypes ExportDataTypes
        {
            get => _exportDataTypes;
            set => Set(() => ExportDataTypes, ref _exportDataTypes, value);
        }

        /// <summary>
        /// Gets BrowseCommand.
        /// </summary>
        public ICommand BrowseCommand => _browseCommand ?? (_browseCommand = new RelayCommand(async () =>
        {
            // Opens the folder picker at the current export path.
            var d = new System.Windows.Forms.FolderBrowserDialog();
            d.SelectedPath = ExportLocationPath;
            d.ShowDialog();
            // The dialog result is not checked. Any non-empty SelectedPath is taken as the new
            // location.
            if (!string.IsNullOrEmpty(d.SelectedPath))
            {
            ExportLocationPath = d.SelectedPath;
            // The provider receives _exportDirectoryInfo, not the path string, so both are updated
            // together here and in SetDefaultExportPath.
            _exportDirectoryInfo = new DirectoryInfo(ExportLocationPath);
            }
        }));

        /// <summary>
        /// Print to Pdf.
        /// </summary>
        public async Task<bool> PrintToPdf()
        {
            // The busy flag and the Progress step are set before the first await, so the dialog
            // switches at once.
            IsOperationBusy = true;
            CurrentStep = ExportSteps.Progress;
            _cancellation = new CancellationTokenSource();

            _logger.Info($"Export starts. {nameof(ExportRestoreDataTypes)} - {ExportDataTypes}, {nameof(ExportFormatType)} - {_exportFormatType}.");

            try
            {
                _exportStartTime = DateTime.Now;
                // Subscribed before the request so that early progress is caught. The finally
                // block unsubscribes, so repeated exports do not stack handlers.
                _exportDataProvider.ExportProgressUpdated += ExportPdfProgressUpdated;

                var filePath = await ExportDataToPdf();

                // A null path comes from cancellation noticed during id collection, or from the
                // provider. The call ends as not completed, with no error box and no Completion
                // step.
                if (filePath == null)
                {
                    return false;
                }

                try
                {
                    // Opens Explorer with the produced file path. Any failure to launch is
                    // swallowed, so the export still counts as successful.
                    Process.Start("explorer.exe", filePath);
                }
                catch
                {
                }
            }
            catch (OperationCanceledException)
            {
                CancelTask();
                return false;
            }
            catch (Exception er)
            {
                _logger.Info("Export failed.");
                _logger.Error(er, "Error while calling service");
                await _dialogService.ShowNotificationBoxAsync(_logger, this, "Export failed.");
                CurrentStep = ExportSteps.ExportDataTypeChoice;
                return false;
            }
            finally
            {
                // Runs on every exit path, including the null return, so the handler is removed
                // and the busy flag cleared each time.
                _exportDataProvider.ExportProgressUpdated -= ExportPdfProgressUpdated;
                IsOperationBusy = false;
            }

            _logger.Info("Export successfully finished, woohoo =)");

            // Reports the size string for the chosen scope. These strings were captured in
            // ExecuteOnLoad, so they describe the results as they stood when the dialog loaded.
            switch (ExportDataTypes)
            {
                case ExportRestoreDataTypes.All:
                    ExportedDataSize = AllDataSize;
                    break;
                case ExportRestoreDataTypes.Current:
                    ExportedDataSize = CurrentTabDataSize;
                    break;
                case ExportRestoreDataTypes.Selected:
                    ExportedDataSize = SelectedDataSize;
                    break;
            }

            // Reached only after a non-null path with no exception. The step setter then also sets
            // progress to 100 and the success flag.
            CurrentStep = ExportSteps.Completion;
            return true;
        }

        /// <summary>
        /// Gets or sets ExportLocationPath.
        /// </summary>
        public string ExportLocationPath
        {
            get => _exportLocationPath;
            set => Set(() => ExportLocationPath, ref _exportLocationPath, value);
        }

        /// <summary>
        /// Gets or sets ExportProgressValue.
        /// </summary>
        public int ExportProgressValue
        {
            get => _exportProgressValue;
            set => Set(() => ExportProgressValue, ref _exportProgressValue, value);
        }

        /// <summary>
        /// Gets or sets SelectedDataSize.
        /// </summary>
        public string SelectedDataSize
        {
            get => _selectedDataSize;
            set => Set(() => SelectedDataSize, ref _selectedDataSize, value);
        }

        /// <summary>
        /// Gets or sets CurrentTabDataSize.
        /// </summary>
        public string CurrentTabDataSize
        {
            get => _currentTabDataSize;
            set => Set(() => CurrentTabDataSize, ref _currentTabDataSize, value);
        }

        /// <summary>
        /// Gets or sets AllDataSize.
        /// </summary>
        public string AllDataSize
        {
            get => _allDataSize;
            set => Set(() => AllDataSize, ref _allDataSize, value);
        }

        /// <summary>
        /// Gets or sets ExportedDataSize.
        /// </summary>
        public string ExportedDataSize
        {
            get => _exportedDataSize;
            set => Set(() => ExportedDataSize, ref _exportedDataSize, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintToPdfPopupViewModel"/> class.
        /// </summary>
        /// <param name="logger">Instance of logger.</param>
        /// <param name="exportDataProvider">Instance of export data provider.</param>
        /// <param name="recoveryStateViewModel">Instance of recovery state view model.</param>
        /// <param name="dialogService">Instance of dialog service.</param>
        public PrintToPdfPopupViewModel(ILogger logger, IExportDataProvider exportDataProvider, RecoveryStateViewModel recoveryStateViewModel, IDialogService dialogService)
            : base(logger)
        {
            // ScanResults is not available here. ExecuteOnLoad fills it, so members that read it
            // depend on the dialog having loaded.
            _exportDataProvider = exportDataProvider;
            _recoveryStateViewModel = recoveryStateViewModel;
            _dialogService = dialogService;
            IsOperationBusy = false;
        }

        /// <inheritdoc />
        protected override async Task ExecuteOnLoad()
        {
            await base.ExecuteOnLoad();

            // Read again on every load, so a reopened dialog works against the shell's current
            // results.
            ScanResults = ServiceLocator.Current.GetInstance<ShellViewModel>().ScanResults;
            ExportDataTypes = ExportRestoreDataTypes.Selected;
            // This setter runs the tab check only when the format actually changes. On a reopen
            // where the format is already Pdf it does nothing, which is why SetCanExportCurrentTab
            // is called explicitly below.
            ExportFormatType = ExportFormatType.Pdf;
            SelectedDataSize = ScanResults.SelectedItemsSize;
            CurrentTabDataSize = ScanResults.CurrentItemsSize;
            AllDataSize = ScanResults.TotalItemsSize;
            SetDefaultExportPath();
            SetCanExportCurrentTab();
            // The step, progress, count and success flag are reset so a reopened dialog does not
            // show the outcome of an earlier run.
            CurrentStep = ExportSteps.ExportDataTypeChoice;
            ExportProgressValue = 0;
            _totalItemsForExportCount = 0;
            _totalProgressValue = 0;
            HasOperationSucceeded = false;
        }

        /// <summary>
        /// Shows the cancel confirmation as a modal owned by the shell. Only an explicit true
        /// counts as confirmation; false and null both return false.
        /// </summary>
        private bool QueryCanClose()
        {
            var shell = ServiceLocator.Current.GetInstance<ShellViewModel>();
            return _dialogService.ShowDialog(shell, new CancelExportConfirmationPopupViewModel(_logger)) == true;
        }

        private async Task<string> ExportDataToPdf()
        {
            // Each key pairs a ScanType with an optional Type. The Type is null except for
            // attachments, which share ScanType.Messages.
            var exportIdToScanType = new Dictionary<Tuple<ScanType, Type>, long[]>();
            _exportAllItems = ExportDataTypes == ExportRestoreDataTypes.All;
            // Reset here so a repeated export does not add to the previous count.
            _totalItemsForExportCount = 0;

            switch (ExportDataTypes)
            {
                case ExportRestoreDataTypes.Current:
                    // Current exports only the tab being viewed, filtered by checkboxes.
                    FillPdfExportIds(ScanResults.CurrentItem, exportIdToScanType);
                    break;
                case ExportRestoreDataTypes.Selected:
                // Selected and All walk the same categories. They differ only through
                // _exportAllItems, which decides whether checkboxes matter.
                case ExportRestoreDataTypes.All:
                    foreach (var scanItem in ScanResults.Items)
                    {
                        // A category with sub-items is handled per sub-item. A category with none
                        // is used only for restriction codes, whose report view model is itself
                        // the item.
                        if (scanItem.Items.Count > 0)
                        {
                            foreach (var scanResultsItem in scanItem.Items)
                            {
                                // Checked between sub-items. The method returns null rather than
                                // throwing, which PrintToPdf treats as not completed.
                                if (_cancellation.IsCancellationRequested)
                                {
                                    return null;
                                }

                                FillPdfExportIds(scanResultsItem, exportIdToScanType);
                            }
                        }
                        else if (scanItem.Type == typeof(RestrictionCode))
                        {
                            FillPdfExportIds(scanItem, exportIdToScanType);
                        }
                    }
                    break;
            }

            // Progress is measured against three times the id count. For example, 10 ids give a
            // divisor of 30, and a reported progress of 30 then maps to 100 percent.
            _totalItemsForExportCount = _totalItemsForExportCount * 3;

            _logger.Info("Ids for pdf export filled, sending request to the service.");
            // The provider gets the scan description, the id map, the target folder and the token,
            // and returns the produced file path.
            var result = await _exportDataProvider.ExportDataToPdf(_recoveryStateViewModel.ScanDescription, exportIdToScanType, _exportDirectoryInfo, _cancellation.Token);

            return result;
        }

        /// <summary>
        /// Adds one dictionary entry per scan item type, holding the ids of checked items, or of
        /// every item when the All scope is exported. An item with nothing to export adds no key,
        /// so the provider never receives an empty array.
        /// Each key can be added only once per export. A second scan item that maps to the same key
        /// throws ArgumentException, which PrintToPdf reports as a failed export.
        /// </summary>
        private void FillPdfExportIds(ScanItemsViewModelBase scanItems, Dictionary<Tuple<ScanType, Type>, long[]> ids)
        {
            // Each block follows one pattern: filter, return if nothing remains, count, add a key.
            // Only one type can match a given scanItems.Type, so the early return never skips
            // another applicable block.
            if (scanItems.Type == typeof(Photo))
            {
                var results = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();
                if (!results.Any())
                {
                    return;
                }

                var exportIds = results.Select(vm => vm.Item.Id).ToArray();
                // The count grows by the number of ids added for this type.
                _totalItemsForExportCount += exportIds.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Photo, null), exportIds);
            }

            if (scanItems.Type == typeof(Video))
            {
                var results = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();
                if (!results.Any())
                {
                    return;
                }

                var exportIds = results.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += exportIds.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Video, null), exportIds);
            }

            if (scanItems.Type == typeof(Contact))
            {
                var results = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();
                if (!results.Any())
                {
                    return;
                }

                var exportIds = results.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += exportIds.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Contacts, null), exportIds);
            }

            if (scanItems.Type == typeof(Event))
            {
                var results = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();
                if (!results.Any())
                {
                    return;
                }

                var exportIds = results.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += exportIds.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Calendar, null), exportIds);
            }

            if (scanItems.Type == typeof(Note))
            {
                var results = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();
                if (!results.Any())
                {
                    return;
                }

                var exportIds = results.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += exportIds.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Notes, null), exportIds);
            }

            if (scanItems.Type == typeof(BrowserHistoryEntry))
            {
                var results = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();
                if (!results.Any())
                {
                    return;
                }

                var exportIds = results.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += exportIds.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.InternetHistory, null), exportIds);
            }

            if (scanItems.Type == typeof(Call))
            {
                var results = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();
                if (!results.Any())
                {
                    return;
                }

                var exportIds = results.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += exportIds.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.CallHistory, null), exportIds);
            }

            if (scanItems.Type == typeof(Conversation))
            {
                // Conversations export their checked child messages, not the conversations
                // themselves, so the count is the number of exported children.
                var results = scanItems.AllScanItems.SelectMany(vm => vm.AllChildren.Where(child => _exportAllItems || child.IsChecked == true)).ToList();
                if (!results.Any())
                {
                    return;
                }

                var exportIds = results.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += results.Count;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Messages, null), exportIds);
            }

            if (scanItems.Type == typeof(WhatsappConversation))
            {
                var results = scanItems.AllScanItems.SelectMany(vm => vm.AllChildren.Where(child => _exportAllItems || child.IsChecked == true)).ToList();
                if (!results.Any())
                {
                    return;
                }

                var exportIds = results.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += results.Count;
                ids.Add(new Tuple<ScanType, Type>(ScanType.WhatsApp, null), exportIds);
            }

            if (scanItems.Type == typeof(KikConversation))
            {
                var results = scanItems.AllScanItems.SelectMany(vm => vm.AllChildren.Where(child => _exportAllItems || child.IsChecked == true)).ToList();
                if (!results.Any())
                {
                    return;
                }

                var exportIds = results.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += results.Count;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Kik, null), exportIds);
            }

            if (scanItems.Type == typeof(ViberConversation))
            {
                var results = scanItems.AllScanItems.SelectMany(vm => vm.AllChildren.Where(child => _exportAllItems || child.IsChecked == true)).ToList();
                if (!results.Any())
                {
                    return;
                }

                var exportIds = results.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += results.Count;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Viber, null), exportIds);
            }

            if (scanItems.Type == typeof(SmsAttachment))
            {
                var results = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();
                if (!results.Any())
                {
                    return;
                }

                var exportIds = results.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += exportIds.Length;
                // Attachments share ScanType.Messages with messages but carry their own type in the
                // key, so they do not collide with the Conversation entry.
                ids.Add(new Tuple<ScanType, Type>(ScanType.Messages, typeof(SmsAttachment)), exportIds);
            }

            if (scanItems.Type == typeof(WhatsappAttachment))
            {
                var results = scanItems.AllScanItems.Where(vm => _exportAllItems || vm.IsChecked == true).ToList();
                if (!results.Any())
                {
                    return;
                }

                var exportIds = results.Select(vm => vm.Item.Id).ToArray();
                _totalItemsForExportCount += exportIds.Length;
                // Shares ScanType.Messages like the SMS attachments, but the WhatsappAttachment
                // type in the key keeps it a separate entry.
                ids.Add(new Tuple<ScanType, Type>(ScanType.Messages, typeof(WhatsappAttachment)), exportIds);
            }

            if (scanItems.Type == typeof(RestrictionCode))
            {
                // Restriction-code items must be ScanRestrictionCodeReportViewModel instances, or
                // the cast throws.
                var vm = (ScanRestrictionCodeReportViewModel)scanItems;

                // IsChecked is nullable here. Null or false skip the code unless the All scope is
                // exported.
                if (_exportAllItems || (vm.IsChecked.HasValue && vm.IsChecked.Value))
                {
                    // The PIN text becomes the numeric id. long.Parse throws FormatException for
                    // non-digit text, and leading zeros are dropped, so "0123" becomes 123.
                    var exportId = long.Parse(vm.PinCode);
                    _totalItemsForExportCount++;
                    ids.Add(new Tuple<ScanType, Type>(ScanType.RestrictionCode, null), new[] { exportId });
                }
            }
        }

        private void ExportPdfProgressUpdated(object sender, ExportProgressUpdatedEventArgs progressUpdatedEventArgs)
        {
            _logger.Info($"Service reported pdf progress: {progressUpdatedEventArgs.Progress}");
            // Reported progress is scaled against the tripled id count. A report equal to that
            // count gives 100.
            _totalProgressValue = (progressUpdatedEventArgs.Progress / _totalItemsForExportCount * 100);
            ExportProgressValue = (int)_totalProgressValue;
        }

        private void SetDefaultExportPath()
        {
            // Defaults to the user's Personal (Documents) folder and keeps the DirectoryInfo used
            // by the provider in step with it.
            ExportLocationPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            _exportDirectoryInfo = new DirectoryInfo(ExportLocationPath);
        }

        /// <summary>
        /// Gets or sets IsOperationBusy.
        /// </summary>
        public bool IsOperationBusy
        {
            get => _isOperationBusy;
            set => Set(() => IsOperationBusy, ref _isOperationBusy, value);
        }

        /// <summary>
        /// The pause operation.
        /// </summary>
        public void Pause()
        {
            // Pause and Resume change no state here. The provider alone handles them.
            _exportDataProvider.Pause();
        }

        /// <summary>
        /// The resume operation.
        /// </summary>
        public void Resume()
        {
            _exportDataProvider.Resume();
        }

        /// <summary>
        /// The cancel operation.
        /// </summary>
        public void CancelTask()
        {
            _logger.Info("Export cancelled.");
            // Returns to the choice step before cancelling. The token then stops id collection at
            // the next check and is passed on to the provider's work.
            CurrentStep = ExportSteps.ExportDataTypeChoice;
            _cancellation.Cancel();
        }
    }
}
