/*
 * Runs a multi-step export dialog that writes recovered scan items into a chosen folder in one of
 * five formats. On load it resets the choices and points at the user's Documents folder, and the
 * user may then browse for another folder, pick which items to export and a format, and run
 * ExportCommand. That command gathers the ids of checked items from the scan results tree. For the
 * non-PDF formats the ids go into one array per category; for PDF they go into one keyed
 * dictionary. The ids are handed to the export provider, whose progress event is turned into an
 * overall percentage and a time estimate. CurrentStep moves from type choice to progress to
 * completion, and one CancellationTokenSource per run lets the cancel command, the closing guard
 * and a messenger message stop the export.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using ZALNETRO.DeviceRecovery.Infrastructure;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.ScanResults;
using ZALNETRO.DeviceRecovery.ViewModel.ScanResults.ScanItems;
using ZALNETRO.AppleDevice.Utils;
using ZALNETRO.RecoveryLib.Data;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.Enums;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.ExportLib;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.UIComponents.Extensions;
using ZALNETRO.Utils;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using Call = ZALNETRO.RecoveryLib.Data.Call;
using Contact = ZALNETRO.RecoveryLib.Data.Contact;
using Event = ZALNETRO.RecoveryLib.Data.Event;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public sealed class ExportPopupViewModel : CommonDialogViewModel, IClosing
    {
        /// <summary>
        /// Tree of scan result groups read when gathering ids and size strings. CanExportCurrentTab
        /// and SetCanExportCurrentTab cast it to ScanResultsViewModel, so another implementation
        /// would throw InvalidCastException there.
        /// </summary>
        public IScanResultsViewModel ScanResults { get; private set; }

        private ExportSteps _currentStep;
        /// <summary>
        /// Screen the dialog shows. ExportCommand moves it to Progress and then Completion, and
        /// cancellation or failure puts it back to ExportDataTypeChoice. OnClosing reads it to
        /// decide whether closing needs confirmation.
        /// </summary>
        public ExportSteps CurrentStep
        {
            get { return _currentStep; }
            set { Set(() => CurrentStep, ref _currentStep, value); }
        }

        private ExportRestoreDataTypes _exportDataTypes;
        private bool _canExportCurrentTab;

        /// <summary>
        /// True only when the stored flag allows the chosen format for the current tab and the
        /// current tab has data. The second part is recomputed on every read, but change
        /// notification comes only from the setter.
        /// </summary>
        public bool CanExportCurrentTab
        {
            get { return _canExportCurrentTab && ((ScanResultsViewModel)ScanResults).IsCurrentItemWithData; }
            set { Set(() => CanExportCurrentTab, ref _canExportCurrentTab, value); }
        }

        private ExportFormatType _exportFormatType;

        /// <summary>
        /// Format of the next export; PDF takes a separate path in ExportCommand from the other
        /// four formats.
        /// </summary>
        public ExportFormatType ExportFormatType
        {
            get { return _exportFormatType; }
            set
            {
                // Set returns false when the value is unchanged, so the tab check below reruns
                // only on a real change.
                if (!Set(() => ExportFormatType, ref _exportFormatType, value))
                    return;
                SetCanExportCurrentTab();
            }
        }

        /// <summary>
        /// Decides whether the current tab can be exported in the chosen format: VCF is allowed
        /// only for a contacts tab, and every other format is allowed for any tab.
        /// </summary>
        private void SetCanExportCurrentTab()
        {
            // Example: with VCF chosen and a photos tab current, the first operand is false and
            // the tab is not a contacts view, so canExport is false. With CSV the first operand is
            // already true.
            var canExport = !(ExportFormatType == ExportFormatType.VCF) || ((ScanResultsViewModel)ScanResults).CurrentItem is ScannedContactItemsViewModel;
            // When the current tab cannot be exported, the mode is forced to Selected, replacing
            // Current or All, so the dialog is not left on a mode the user cannot run.
            if (!canExport)
                ExportDataTypes = ExportRestoreDataTypes.Selected;
            CanExportCurrentTab = canExport;
        }

        /// <summary>
        /// Maps the extension labels the view can list onto the format enum; picking one passes its
        /// value to the ExportFormatType setter.
        /// </summary>
        public Dictionary<String, ExportFormatType> ExportFormatOptions { get; } = new Dictionary<string, ExportFormatType>
        {
            {".CSV", ExportFormatType.CSV},
            {".XML", ExportFormatType.XML},
            {".VCF", ExportFormatType.VCF},
            {".PDF", ExportFormatType.PDF},
            {".XLSX", ExportFormatType.XLSX}
        };

        /// <summary>
        /// Which items to export. Current uses only the current tab, while Selected and All walk
        /// every group. Both paths take only items whose IsChecked is true, and the value also
        /// picks which size string ExportCommand shows on completion.
        /// </summary>
        public ExportRestoreDataTypes ExportDataTypes
        {
            get { return _exportDataTypes; }
            set { Set(() => ExportDataTypes, ref _exportDataTypes, value); }
        }

        /// <summary>
        /// Replaced at the start of every export run. DoExportData and ExportDataToPdf poll it
        /// between steps and pass its token to the provider, and CancelExport signals it.
        /// </summary>
        private CancellationTokenSource _cancellation;

        /// <summary>
        /// Performs the actual writing; its ExportProgressUpdated event is subscribed only while a
        /// run is active.
        /// </summary>
        private readonly IExportDataProvider _exportDataProvider;
        private readonly IDialogService _dialogService;
        private readonly RecoveryStateViewModel _recoveryStateViewModel;

        /// <summary>
        /// Folder the provider writes into and the folder OpenFolderCommand opens. BrowseCommand
        /// and SetDefaultExportPath keep it in step with ExportLocationPath.
        /// </summary>
        private DirectoryInfo _exportDirectoryInfo;

        private ICommand _browseCommand;

        public ICommand BrowseCommand
        {
            get
            {
                // Created on first read and cached, so the view always binds to the same command
                // instance.
                return _browseCommand ?? (_browseCommand = new RelayCommand(async () =>
                {
                    // A new dialog is built each time, so SelectedPath starts empty and closing
                    // the dialog without choosing leaves the current path untouched.
                    var dialog = new System.Windows.Forms.FolderBrowserDialog();
                    dialog.ShowDialog();
                    if (!string.IsNullOrEmpty(dialog.SelectedPath))
                    {
                        // The chosen path is shown at once and then checked. If access cannot be
                        // ensured, a notice is shown and the path reverts to the Documents folder.
                        ExportLocationPath = dialog.SelectedPath;
                        _exportDirectoryInfo = new DirectoryInfo(ExportLocationPath);
                        if (!FolderUtils.TryEnsureExportAccessControl(_exportDirectoryInfo, _logger))
                        {
                            await _dialogService.ShowNotificationBoxAsync(_logger, this,
                                "You don't have enough folder permissions to work with this folder.");
                            SetDefaultExportPath();
                        }
                    }
                }));
            }
        }

        private ICommand _openFolderCommand;

        public ICommand OpenFolderCommand
        {
            get
            {
                // Opens Windows Explorer on the export folder. Any exception from starting the
                // process is swallowed, so a failure leaves the dialog as it was.
                return _openFolderCommand ?? (_openFolderCommand = new RelayCommand(() =>
                {
                    try
                    {
                        Process.Start("explorer.exe", _exportDirectoryInfo.FullName);
                    }
                    catch
                    {
                    }
                }));
            }
        }

        private ICommand _exportCommand;

        public ICommand ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand(async () =>
                {
                    // The dialog's close button stays disabled for the whole run; the finally
                    // block re-enables it on success, cancellation and failure alike.
                    MessengerInstance.Send(new DialogPopupCloseButtonEnabledMessage(false));
                    CurrentStep = ExportSteps.Progress;
                    // A fresh token source per run keeps an earlier cancellation from affecting
                    // this one.
                    _cancellation = new CancellationTokenSource();
                    _logger.Info($"Export starts. ExportRestoreDataTypes - {ExportDataTypes}, ExportFormatType - {this._exportFormatType}.");
                    try
                    {
                        // The start time feeds the remaining-time estimate in both progress
                        // handlers.
                        _exportStartTime = DateTime.Now;
                        // PDF is exported in a single provider call with one combined progress
                        // scale, while the other formats are exported one category at a time. That
                        // is why each path subscribes its own progress handler.
                        if (_exportFormatType == ExportFormatType.PDF)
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
                        // A cancellation thrown from the provider resets the step through
                        // CancelExport and returns early, so the completion step below is not
                        // reached.
                        CancelExport();
                        DialogResult = true;
                        return;
                    }
                    catch (Exception exc)
                    {
                        // Any other failure is logged, shown to the user, and sends the step back
                        // to the choice screen before the dialog result is set.
                        _logger.Info("Export failed.");
                        _logger.Error(exc, "Error while calling service");
                        await _dialogService.ShowNotificationBoxAsync(_logger, this, "Export failed.");
                        CurrentStep = ExportSteps.ExportDataTypeChoice;
                        DialogResult = true;
                        return;
                    }
                    finally
                    {
                        // Both handlers are removed whichever one was added, because removing a
                        // delegate that is not subscribed has no effect. This keeps handlers from
                        // piling up on the provider across runs.
                        _exportDataProvider.ExportProgressUpdated -= ExportProgressUpdated;
                        _exportDataProvider.ExportProgressUpdated -= ExportPdfProgressUpdated;
                        MessengerInstance.Send(new DialogPopupCloseButtonEnabledMessage(true));
                    }
                    // Reached only when the export neither threw nor was cancelled through an
                    // exception.
                    _logger.Info("Export successfully finished, woohoo =)");
                    // Shows the size string that was captured at load for the chosen mode. The
                    // number is read from ScanResults, not measured from the written files.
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
                    CurrentStep = ExportSteps.Completion;
                }));
            }
        }

        /// <summary>
        /// Closing guard. Outside the Progress step the dialog may always close. During a run the
        /// user must confirm, and a confirmed close cancels the export before returning true.
        /// </summary>
        public bool OnClosing()
        {
            if (CurrentStep == ExportSteps.Progress)
            {
                var result = QueryCanClose();
                if (result)
                {
                    CancelExport();
                }
                return result;
            }
            return true;
        }

        private bool QueryCanClose()
        {
            // ShowDialog returns a nullable bool, and only an explicit true counts as consent. A
            // false or null result keeps the dialog open and the export running.
            var result = _dialogService.ShowDialog(this, new CancelExportConfirmationPopupViewModel(this._logger));
            return result == true;
        }

        private ICommand _cancelExportCommand;

        public ICommand CancelExportCommand
        {
            get
            {
                // Uses the same confirmation as closing; if the user declines, the export keeps
                // running.
                return _cancelExportCommand ?? (_cancelExportCommand = new RelayCommand(() =>
                {
                    if (QueryCanClose())
                    {
                        CancelExport();
                    }
                }));
            }
        }

        /// <summary>
        /// Number of items across all categories, added up by the Fill methods. Both progress
        /// handlers divide by it, and the PDF path triples it before exporting.
        /// </summary>
        private int _totalItemsForExportCount;
        /// <summary>
        /// Item count of the category being exported right now; it weights that category's share of
        /// the overall percentage.
        /// </summary>
        private int _currentItemsForExportCount;

        /// <summary>
        /// Last percentage the provider reported for the current category. It is reset to 0 before
        /// each category so the handler adds only the increase.
        /// </summary>
        private decimal _currentStepPrevProgressValue;
        /// <summary>
        /// Running overall percentage, kept as decimal so small increases are not lost before it is
        /// truncated to int for display.
        /// </summary>
        private decimal _totalProgressValue;

        /// <summary>
        /// Ids of checked items, one array per category, for the non-PDF path. A null array makes
        /// DoExportData skip that category, and a Fill branch with nothing checked leaves its array
        /// as it was.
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
        /// Pin code of the restriction report when that report is checked. Null or empty skips the
        /// last export step.
        /// </summary>
        private String restrictionPasscodeForExport;

        /// <summary>
        /// Shared by the cancel command, the closing guard, the cancel message and the cancellation
        /// catch. It returns the step to type choice, signals the token so the provider and the
        /// checks in DoExportData stop, and sets the dialog result.
        /// </summary>
        private void CancelExport()
        {
            _logger.Info("Export cancelled.");
            CurrentStep = ExportSteps.ExportDataTypeChoice;
            _cancellation.Cancel();
            DialogResult = true;
        }

        /// <summary>
        /// Fills the id arrays first and only then runs the exports, so the item total used for
        /// progress weighting is complete before the first provider call.
        /// </summary>
        private async Task ExportData()
        {
            switch (ExportDataTypes)
            {
                case ExportRestoreDataTypes.Current:
                    // Current mode reads only the tab on screen, whether that tab is a group's
                    // child or a top-level item.
                    FillExportIds(ScanResults.CurrentItem);
                    break;
                case ExportRestoreDataTypes.Selected:
                case ExportRestoreDataTypes.All:
                    // A group with children contributes only its children. A childless group is
                    // used only when it is the restriction code report, so any other empty group
                    // adds nothing.
                    foreach (var scanItems in ScanResults.Items)
                    {
                        if (scanItems.Items.Count > 0)
                        {
                            foreach (var subScanItems in scanItems.Items)
                            {                       
                                FillExportIds(subScanItems);
                            }
                            continue;
                        }

                        if (scanItems.Type == typeof(RestrictionCode))
                        {
                            FillExportIds(scanItems);
                        }
                    }
                    break;
            }
            await DoExportData();
        }

        /// <summary>
        /// Exports each non-null category in a fixed order, awaiting each provider call before
        /// starting the next, and checks the token before every step so a cancel takes effect at
        /// the next boundary. Each step resets the previous progress value and sets its item count
        /// before the call, because ExportProgressUpdated uses both to weight that category.
        /// </summary>
        private async Task DoExportData()
        {
            if (_cancellation.IsCancellationRequested)
                return;

            _logger.Info("Ids for export filled, sending request to the service.");

            if (photoIdsForExport != null)
            {
                // Starting each category at 0 lets the handler treat the provider's first report
                // as a fresh percentage for this category.
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = photoIdsForExport.Length;
                _logger.Info("Calling ExportPhotos...");
                await _exportDataProvider.ExportPhotos(_recoveryStateViewModel.ScanDescription, photoIdsForExport, _exportFormatType, _exportDirectoryInfo, _cancellation.Token);
                _logger.Info("Finished ExportPhotos");

            }
            if (_cancellation.IsCancellationRequested)
                return;
            if (videoIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = videoIdsForExport.Length;
                _logger.Info("Calling ExportVideos...");
                await _exportDataProvider.ExportVideos(_recoveryStateViewModel.ScanDescription, videoIdsForExport.ToArray(), _exportFormatType, _exportDirectoryInfo, _cancellation.Token);
                _logger.Info("Finished ExportVideos");

            }
            if (_cancellation.IsCancellationRequested)
                return;
            if (contactIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = contactIdsForExport.Length;
                _logger.Info("Calling ExportContacts...");
                await _exportDataProvider.ExportContacts(_recoveryStateViewModel.ScanDescription, contactIdsForExport, _exportFormatType, _exportDirectoryInfo, _cancellation.Token);
                _logger.Info("Finished ExportContacts");

            }
            if (_cancellation.IsCancellationRequested)
                return;
            if (eventIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = eventIdsForExport.Length;
                _logger.Info("Calling ExportEvents...");
                await _exportDataProvider.ExportEvents(_recoveryStateViewModel.ScanDescription, eventIdsForExport, _exportFormatType, _exportDirectoryInfo, _cancellation.Token);
                _logger.Info("Finished ExportEvents");

            }
            if (_cancellation.IsCancellationRequested)
                return;
            if (noteIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = noteIdsForExport.Length;
                _logger.Info("Calling ExportNotes...");
                await _exportDataProvider.ExportNotes(_recoveryStateViewModel.ScanDescription, noteIdsForExport, _exportFormatType, _exportDirectoryInfo, _cancellation.Token);
                _logger.Info("Finished ExportNotes");

            }
            if (_cancellation.IsCancellationRequested)
                return;
            if (bheIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = bheIdsForExport.Length;
                _logger.Info("Calling ExportBrowserHistoryEntries...");
                await _exportDataProvider.ExportBrowserHistoryEntries(_recoveryStateViewModel.ScanDescription, bheIdsForExport, _exportFormatType, _exportDirectoryInfo, _cancellation.Token);
                _logger.Info("Finished ExportBrowserHistoryEntries");

            }
            if (_cancellation.IsCancellationRequested)
                return;
            if (callIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = callIdsForExport.Length;
                _logger.Info("Calling ExportCalls...");
                await _exportDataProvider.ExportCalls(_recoveryStateViewModel.ScanDescription, callIdsForExport, _exportFormatType, _exportDirectoryInfo, _cancellation.Token);
                _logger.Info("Finished ExportCalls");

            }
            if (_cancellation.IsCancellationRequested)
                return;
            if (messagesIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = messagesIdsForExport.Length;
                _logger.Info("Calling ExportConversation...");
                // Ordinary conversations are exported from the ids of their checked child items,
                // gathered by FillExportIds.
                await _exportDataProvider.ExportMessages(_recoveryStateViewModel.ScanDescription, messagesIdsForExport, _exportFormatType, _exportDirectoryInfo, _cancellation.Token);
                _logger.Info("Finished ExportConversation");

            }
            if (_cancellation.IsCancellationRequested)
                return;
            if (whatsAppConversationIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = whatsAppConversationIdsForExport.Length;
                _logger.Info("Calling WhatsAppExportConversation...");
                await _exportDataProvider.ExportWhatsappConversations(_recoveryStateViewModel.ScanDescription, whatsAppConversationIdsForExport, _exportFormatType, _exportDirectoryInfo, _cancellation.Token);
                _logger.Info("Finished WhatsAppExportConversation");
            }
            if (_cancellation.IsCancellationRequested)
                return;
            if (kikConversationIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = kikConversationIdsForExport.Length;
                _logger.Info("Calling KikExportConversation...");
                await _exportDataProvider.ExportKikMessages(_recoveryStateViewModel.ScanDescription, kikConversationIdsForExport, _exportFormatType, _exportDirectoryInfo, _cancellation.Token);
                _logger.Info("Finished KikExportConversation");
            }
            if (_cancellation.IsCancellationRequested)
                return;
            if (viberConversationIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = viberConversationIdsForExport.Length;
                _logger.Info("Calling ViberExportConversation...");
                await _exportDataProvider.ExportViberMessages(_recoveryStateViewModel.ScanDescription, viberConversationIdsForExport, _exportFormatType, _exportDirectoryInfo, _cancellation.Token);
                _logger.Info("Finished ViberExportConversation");
            }
            if (_cancellation.IsCancellationRequested)
                return;
            if (messageAttachmentIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = messageAttachmentIdsForExport.Length;
                _logger.Info("Calling ExportConversationAttachment...");
                // Both attachment kinds go through one provider method, told apart by the type
                // argument.
                await _exportDataProvider.ExportAttachments(typeof(SmsAttachment), _recoveryStateViewModel.ScanDescription, messageAttachmentIdsForExport, _exportFormatType,
                    _exportDirectoryInfo, _cancellation.Token);
                _logger.Info("Finished ExportConversationAttachment");
            }
            if (_cancellation.IsCancellationRequested)
                return;
            if (whatsAppMessageAttachmentIdsForExport != null)
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = whatsAppMessageAttachmentIdsForExport.Length;
                _logger.Info("Calling WhatsAppExportConversationAttachment...");
                await _exportDataProvider.ExportAttachments(typeof(WhatsappAttachment), _recoveryStateViewModel.ScanDescription,
                    whatsAppMessageAttachmentIdsForExport, _exportFormatType, _exportDirectoryInfo, _cancellation.Token);
                _logger.Info("Finished WhatsAppExportConversationAttachment");
            }
            if (_cancellation.IsCancellationRequested)
                return;
            // The restriction code is passed as its string and counts as one item, so it gets a
            // share of one over the total.
            if (!string.IsNullOrEmpty(restrictionPasscodeForExport))
            {
                _currentStepPrevProgressValue = 0;
                _currentItemsForExportCount = 1;
                _logger.Info("Calling RestrictionPasscodeExport...");
                await _exportDataProvider.ExportRestrictionCode(restrictionPasscodeForExport, 
                    _recoveryStateViewModel.ScanDescription, this._exportFormatType, 
                    this._exportDirectoryInfo, this._cancellation.Token);

                _logger.Info("Finished RestrictionPasscodeExport");
            }

        }

        /// <summary>
        /// Copies the ids of checked items in one group into the matching field and adds their
        /// number to the total. Each branch compares the group's Type, so at most one branch
        /// applies per call. A branch with nothing checked returns and leaves its field and the
        /// total unchanged.
        /// </summary>
        private void FillExportIds(ScanItemsViewModelBase scanItems)
        {
            if (scanItems.Type == typeof(Photo))
            {
                // Only items whose IsChecked equals true are taken, so an unchecked or unset item
                // is skipped.
                var photosForExport = scanItems.AllScanItems
                    .Where((vm) => vm.IsChecked == true)
                    .ToList();
                if (!photosForExport.Any())
                    return;
                photoIdsForExport = photosForExport.Select((vm) => vm.Item.Id).ToArray();
                // Adding rather than assigning lets the total cover every category filled during
                // the walk in ExportData.
                _totalItemsForExportCount += photoIdsForExport.Length;
            }
            if (scanItems.Type == typeof(Video))
            {
                var videosForExport = scanItems.AllScanItems
                    .Where((vm) => vm.IsChecked == true)
                    .ToList();
                if (!videosForExport.Any())
                    return;
                videoIdsForExport = videosForExport.Select((vm) => vm.Item.Id).ToArray();
                _totalItemsForExportCount += videoIdsForExport.Length;
            }
            if (scanItems.Type == typeof(Contact))
            {
                var contactsForExport = scanItems.AllScanItems
                    .Where((vm) => vm.IsChecked == true)
                    .ToList();
                if (!contactsForExport.Any())
                    return;
                contactIdsForExport = contactsForExport.Select((vm) => vm.Item.Id).ToArray();
                _totalItemsForExportCount += contactIdsForExport.Length;
            }
            if (scanItems.Type == typeof(Event))
            {
                var eventsForExport = scanItems.AllScanItems
                    .Where((vm) => vm.IsChecked == true)
                    .ToList();
                if (!eventsForExport.Any())
                    return;
                eventIdsForExport = eventsForExport.Select((vm) => vm.Item.Id).ToArray();
                _totalItemsForExportCount += eventIdsForExport.Length;
            }
            if (scanItems.Type == typeof(Note))
            {
                var notesForExport = scanItems.AllScanItems
                    .Where((vm) => vm.IsChecked == true)
                    .ToList();
                if (!notesForExport.Any())
                    return;
                noteIdsForExport = notesForExport.Select((vm) => vm.Item.Id).ToArray();
                _totalItemsForExportCount += noteIdsForExport.Length;
            }
            if (scanItems.Type == typeof(BrowserHistoryEntry))
            {
                var bheForExport = scanItems.AllScanItems
                    .Where((vm) => vm.IsChecked == true)
                    .ToList();
                if (!bheForExport.Any())
                    return;
                bheIdsForExport = bheForExport.Select((vm) => vm.Item.Id).ToArray();
                _totalItemsForExportCount += bheIdsForExport.Length;
            }
            if (scanItems.Type == typeof(Call))
            {
                var callsForExport = scanItems.AllScanItems
                    .Where((vm) => vm.IsChecked == true)
                    .ToList();
                if (!callsForExport.Any())
                    return;
                callIdsForExport = callsForExport.Select((vm) => vm.Item.Id).ToArray();
                _totalItemsForExportCount += callIdsForExport.Length;
            }
            if (scanItems.Type == typeof(SmsAttachment))
            {
                var attachmentsForExport = scanItems.AllScanItems
                    .Where((vm) => vm.IsChecked == true)
                    .ToList();
                if (!attachmentsForExport.Any())
                    return;
                messageAttachmentIdsForExport = attachmentsForExport.Select((vm) => vm.Item.Id).ToArray();
                _totalItemsForExportCount += messageAttachmentIdsForExport.Length;
            }

            if (scanItems.Type == typeof(WhatsappAttachment))
            {
                var attachmentsForExport = scanItems.AllScanItems
                   .Where((vm) => vm.IsChecked == true)
                   .ToList();
                if (!attachmentsForExport.Any())
                    return;
                whatsAppMessageAttachmentIdsForExport = attachmentsForExport.Select((vm) => vm.Item.Id).ToArray();
                _totalItemsForExportCount += whatsAppMessageAttachmentIdsForExport.Length;
            }

            if (scanItems.Type == typeof(Conversation))
            {
                // For conversation groups the checked items are the children, not the
                // conversations, so ids are flattened across all conversations. For example, three
                // checked children in one thread and two in another give five ids.
                var conversationsForExport = scanItems.AllScanItems
                .SelectMany((vm) => vm.AllChildren
                .Where((child) => child.IsChecked == true))
                .Select(vm => vm.Item.Id);
                // The query is deferred, so Any, ToArray and Count each run it again over the
                // current check states.
                if (!conversationsForExport.Any())
                    return;

                messagesIdsForExport = conversationsForExport.ToArray();
                _totalItemsForExportCount += conversationsForExport.Count();
            }

            if (scanItems.Type == typeof(WhatsappConversation))
            {
                var conversationsForExport = scanItems.AllScanItems
                .SelectMany((vm) => vm.AllChildren
                .Where((child) => child.IsChecked == true))
                .Select(vm => vm.Item.Id);
                if (!conversationsForExport.Any())
                    return;

                whatsAppConversationIdsForExport = conversationsForExport.ToArray();
                _totalItemsForExportCount += conversationsForExport.Count();
            }

            if (scanItems.Type == typeof(KikConversation))
            {
                var conversationsForExport = scanItems.AllScanItems
                .SelectMany((vm) => vm.AllChildren
                .Where((child) => child.IsChecked == true))
                .Select(vm => vm.Item.Id);
                if (!conversationsForExport.Any())
                    return;

                kikConversationIdsForExport = conversationsForExport.ToArray();
                _totalItemsForExportCount += conversationsForExport.Count();
            }

            if (scanItems.Type == typeof(ViberConversation))
            {
                var conversationsForExport = scanItems.AllScanItems
                .SelectMany((vm) => vm.AllChildren
                .Where((child) => child.IsChecked == true))
                .Select(vm => vm.Item.Id);
                if (!conversationsForExport.Any())
                    return;

                viberConversationIdsForExport = conversationsForExport.ToArray();
                _totalItemsForExportCount += conversationsForExport.Count();
            }

            if (scanItems.Type == typeof(RestrictionCode))
            {
                // The restriction group is a report view model rather than a list, so it is cast
                // to reach its pin and its nullable check state. Only an explicit true exports it.
                var restrictionPassScanItems = (ScanRestrictionCodeReportViewModel)scanItems;
                if (restrictionPassScanItems.IsChecked != null)
                {
                    if (restrictionPassScanItems.IsChecked.Value)
                    {
                        this.restrictionPasscodeForExport = restrictionPassScanItems.PinCode;
                        _totalItemsForExportCount++;
                    }
                }
            }

        }

        /// <summary>
        /// PDF path: gathers every checked category into one dictionary and makes a single provider
        /// call, so the provider decides the category order and reports progress for the whole run.
        /// </summary>
        private async Task ExportDataToPdf()
        {
            // Keys pair a scan type with an optional item type. Attachments share
            // ScanType.Messages with ordinary conversations and are told apart by the second
            // element, which is null for every other key.
            Dictionary<Tuple<ScanType, Type>, long[]> ExportIdsData = new Dictionary<Tuple<ScanType, Type>, long[]>();

            switch (ExportDataTypes)
            {
                case ExportRestoreDataTypes.Current:
                    FillPdfExportIds(this.ScanResults.CurrentItem, ExportIdsData);
                    break;
                case ExportRestoreDataTypes.Selected:
                case ExportRestoreDataTypes.All:
                    foreach (var scanItems in ScanResults.Items)
                    {
                        if (scanItems.Items.Count > 0)
                        {
                            foreach (var subScanItems in scanItems.Items)
                            {
                                // The token is polled while ids are being gathered; returning here
                                // skips the provider call.
                                if (_cancellation.IsCancellationRequested)
                                    return;
                                FillPdfExportIds(subScanItems, ExportIdsData);
                            }
                            continue;
                        }

                        if (scanItems.Type == typeof(RestrictionCode))
                        {
                            FillPdfExportIds(scanItems, ExportIdsData);
                        }
                    }
                    break;
            }
            // Triples the item total, which is the denominator ExportPdfProgressUpdated divides
            // each report by.
            _totalItemsForExportCount *= 3;
            _logger.Info("Ids for pdf export filled, sending request to the service.");
            await _exportDataProvider.ExportDataToPdf(_recoveryStateViewModel.ScanDescription,
                    ExportIdsData, _exportDirectoryInfo, _cancellation.Token);
        }

        /// <summary>
        /// Uses the same selection rules as FillExportIds but puts the ids into the shared
        /// dictionary instead of fields. Add throws ArgumentException when a key is already
        /// present, for example when two groups share one item type, and ExportCommand reports that
        /// as a failed export.
        /// </summary>
        private void FillPdfExportIds(ScanItemsViewModelBase scanItems, Dictionary<Tuple<ScanType, Type>, long[]> ids)
        {
            if (scanItems.Type == typeof(Photo))
            {
                var photosForExport = scanItems.AllScanItems
                    .Where((vm) => vm.IsChecked == true)
                    .ToList();
                if (!photosForExport.Any())
                    return;
                var photoIdsForExport = photosForExport.Select((vm) => vm.Item.Id).ToArray();
                _totalItemsForExportCount += photoIdsForExport.Length;
                // The null second element marks a whole category rather than an attachment
                // subtype.
                ids.Add(new Tuple<ScanType, Type>(ScanType.Images, null), photoIdsForExport);

            }
            if (scanItems.Type == typeof(Video))
            {
                var videosForExport = scanItems.AllScanItems
                    .Where((vm) => vm.IsChecked == true)
                    .ToList();
                if (!videosForExport.Any())
                    return;
                var videoIdsForExport = videosForExport.Select((vm) => vm.Item.Id).ToArray();
                _totalItemsForExportCount += videoIdsForExport.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Video, null), videoIdsForExport);
            }
            if (scanItems.Type == typeof(Contact))
            {
                var contactsForExport = scanItems.AllScanItems
                    .Where((vm) => vm.IsChecked == true)
                    .ToList();
                if (!contactsForExport.Any())
                    return;
                var contactIdsForExport = contactsForExport.Select((vm) => vm.Item.Id).ToArray();
                _totalItemsForExportCount += contactIdsForExport.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Contact, null), contactIdsForExport);
            }
            if (scanItems.Type == typeof(Event))
            {
                var eventsForExport = scanItems.AllScanItems
                    .Where((vm) => vm.IsChecked == true)
                    .ToList();
                if (!eventsForExport.Any())
                    return;
                var eventIdsForExport = eventsForExport.Select((vm) => vm.Item.Id).ToArray();
                _totalItemsForExportCount += eventIdsForExport.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Calendar, null), eventIdsForExport);
            }
            if (scanItems.Type == typeof(Note))
            {
                var notesForExport = scanItems.AllScanItems
                    .Where((vm) => vm.IsChecked == true)
                    .ToList();
                if (!notesForExport.Any())
                    return;
                var noteIdsForExport = notesForExport.Select((vm) => vm.Item.Id).ToArray();
                _totalItemsForExportCount += noteIdsForExport.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Notes, null), noteIdsForExport);
            }
            if (scanItems.Type == typeof(BrowserHistoryEntry))
            {
                var bheForExport = scanItems.AllScanItems
                    .Where((vm) => vm.IsChecked == true)
                    .ToList();
                if (!bheForExport.Any())
                    return;
                var bheIdsForExport = bheForExport.Select((vm) => vm.Item.Id).ToArray();
                _totalItemsForExportCount += bheIdsForExport.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Safari, null), bheIdsForExport);
            }
            if (scanItems.Type == typeof(Call))
            {
                var callsForExport = scanItems.AllScanItems
                    .Where((vm) => vm.IsChecked == true)
                    .ToList();
                if (!callsForExport.Any())
                    return;
                var callIdsForExport = callsForExport.Select((vm) => vm.Item.Id).ToArray();
                _totalItemsForExportCount += callIdsForExport.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Calls, null), callIdsForExport);
            }
            if (scanItems.Type == typeof(Conversation))
            {
                var conversationsForExport = scanItems.AllScanItems
                .SelectMany((vm) => vm.AllChildren
                .Where((child) => child.IsChecked == true))
                .Select(vm => vm.Item.Id);
                if (!conversationsForExport.Any())
                    return;
                _totalItemsForExportCount += conversationsForExport.Count();
                ids.Add(new Tuple<ScanType, Type>(ScanType.Messages, null), conversationsForExport.ToArray());
            }

            if (scanItems.Type == typeof(WhatsappConversation))
            {
                var conversationsForExport = scanItems.AllScanItems
                .SelectMany((vm) => vm.AllChildren
                .Where((child) => child.IsChecked == true))
                .Select(vm => vm.Item.Id);
                if (!conversationsForExport.Any())
                    return;
                _totalItemsForExportCount += conversationsForExport.Count();
                ids.Add(new Tuple<ScanType, Type>(ScanType.Whatsapp, null), conversationsForExport.ToArray());
            }

            if (scanItems.Type == typeof(KikConversation))
            {
                var conversationsForExport = scanItems.AllScanItems
                .SelectMany((vm) => vm.AllChildren
                .Where((child) => child.IsChecked == true))
                .Select(vm => vm.Item.Id);
                if (!conversationsForExport.Any())
                    return;
                _totalItemsForExportCount += conversationsForExport.Count();
                ids.Add(new Tuple<ScanType, Type>(ScanType.Kik, null), conversationsForExport.ToArray());
            }

            if (scanItems.Type == typeof(ViberConversation))
            {
                var conversationsForExport = scanItems.AllScanItems
                .SelectMany((vm) => vm.AllChildren
                .Where((child) => child.IsChecked == true))
                .Select(vm => vm.Item.Id);
                if (!conversationsForExport.Any())
                    return;
                _totalItemsForExportCount += conversationsForExport.Count();
                ids.Add(new Tuple<ScanType, Type>(ScanType.Viber, null), conversationsForExport.ToArray());
            }

            if (scanItems.Type == typeof(SmsAttachment))
            {
                var attachmentsForExport = scanItems.AllScanItems
                    .Where((vm) => vm.IsChecked == true)
                    .ToList();
                if (!attachmentsForExport.Any())
                    return;
                var attachmentIdsForExport = attachmentsForExport.Select((vm) => vm.Item.Id).ToArray();
                _totalItemsForExportCount += attachmentIdsForExport.Length;
                // SMS attachments are keyed under Messages with their own type, so they do not
                // collide with the conversation key added above.
                ids.Add(new Tuple<ScanType, Type>(ScanType.Messages, typeof(SmsAttachment)), attachmentIdsForExport);
            }

            if (scanItems.Type == typeof(WhatsappAttachment))
            {
                var attachmentsForExport = scanItems.AllScanItems
                    .Where((vm) => vm.IsChecked == true)
                    .ToList();
                if (!attachmentsForExport.Any())
                    return;
                var attachmentIdsForExport = attachmentsForExport.Select((vm) => vm.Item.Id).ToArray();
                _totalItemsForExportCount += attachmentIdsForExport.Length;
                ids.Add(new Tuple<ScanType, Type>(ScanType.Messages, typeof(WhatsappAttachment)), attachmentIdsForExport);
            }

            if (scanItems.Type == typeof(RestrictionCode))
            {
                var restrictionPassScanItems = (ScanRestrictionCodeReportViewModel)scanItems;
                if (restrictionPassScanItems.IsChecked != null)
                {
                    if (restrictionPassScanItems.IsChecked.Value)
                    {
                        // The pin is stored as a long so it fits the dictionary's value type. A
                        // pin that is not a valid number makes long.Parse throw, and ExportCommand
                        // reports that as a failed export.
                        var pinCode = long.Parse(restrictionPassScanItems.PinCode);
                        _totalItemsForExportCount++;
                        ids.Add(new Tuple<ScanType, Type>(ScanType.RestrictionPasscode, null), new[] { pinCode });
                    }
                }
            }
        }

        /// <summary>
        /// Turns one category's percentage into an overall percentage by scaling the increase since
        /// the last report by this category's share of all items. Example: with 50 of 200 items,
        /// reports of 40 and then 100 add 40/100*50/200*100 = 10 and 60/100*50/200*100 = 15, so the
        /// category contributes 25 in total.
        /// </summary>
        private void ExportProgressUpdated(object sender, ExportProgressUpdatedEventArgs progressUpdatedEventArgs)
        {
            _logger.Info($"Service reported progress: {progressUpdatedEventArgs.Progress}");
            _totalProgressValue += ((progressUpdatedEventArgs.Progress - _currentStepPrevProgressValue) / 100)
                                  * _currentItemsForExportCount / _totalItemsForExportCount * 100;
            // Stores the report so the next event adds only the new increase.
            _currentStepPrevProgressValue = progressUpdatedEventArgs.Progress;
            // Truncated to int for the progress bar, while the decimal total keeps the fractions.
            ExportProgressValue = (int)_totalProgressValue;
            // The remaining time is estimated from the overall percentage and the start time set
            // in ExportCommand.
            ExportTimeLeft = FormatUtils.FormatTimeSpan(TimeUtils.EstimateProgressFinish(_totalProgressValue, _exportStartTime));
        }

        /// <summary>
        /// Each PDF report replaces the total instead of adding to it. The total is the reported
        /// progress divided by the tripled item count from ExportDataToPdf, scaled to percent.
        /// </summary>
        private void ExportPdfProgressUpdated(object sender, ExportProgressUpdatedEventArgs progressUpdatedEventArgs)
        {
            _logger.Info($"Service reported pdf progress: {progressUpdatedEventArgs.Progress}");
            _totalProgressValue = progressUpdatedEventArgs.Progress / _totalItemsForExportCount * 100;
            ExportProgressValue = (int)_totalProgressValue;
            ExportTimeLeft = FormatUtils.FormatTimeSpan(TimeUtils.EstimateProgressFinish(_totalProgressValue, _exportStartTime));
        }

        private ICommand _goToPreviousScreen;

        public ICommand GoToPreviousScreen
        {
            get
            {
                // Sets the dialog result, the same value the cancel and failure paths set.
                return _goToPreviousScreen ?? (_goToPreviousScreen = new RelayCommand(() =>
                {
                    DialogResult = true;
                }));
            }
        }

        private string _exportLocationPath;

        /// <summary>
        /// Path text shown in the view. BrowseCommand and SetDefaultExportPath change it together
        /// with the folder used for writing, so setting only this text does not change where files
        /// go.
        /// </summary>
        public string ExportLocationPath
        {
            get { return _exportLocationPath; }
            set { Set(() => ExportLocationPath, ref _exportLocationPath, value); }
        }

        private int _exportProgressValue;

        /// <summary>
        /// Whole-number percentage for the progress bar, written only by the two progress handlers.
        /// </summary>
        public int ExportProgressValue
        {
            get { return _exportProgressValue; }
            set { Set(() => ExportProgressValue, ref _exportProgressValue, value); }
        }

        private string _exportTimeLeft;

        /// <summary>
        /// Formatted remaining-time estimate, refreshed on every progress report.
        /// </summary>
        public string ExportTimeLeft
        {
            get { return _exportTimeLeft; }
            set { Set(() => ExportTimeLeft, ref _exportTimeLeft, value); }
        }

        private string _selectedDataSize;

        /// <summary>
        /// One of three size strings copied from ScanResults at load, one per export mode.
        /// ExportCommand copies the one matching the mode into ExportedDataSize.
        /// </summary>
        public string SelectedDataSize
        {
            get { return _selectedDataSize; }
            set { Set(() => SelectedDataSize, ref _selectedDataSize, value); }
        }

        private string _currentTabDataSize;

        public string CurrentTabDataSize
        {
            get { return _currentTabDataSize; }
            set { Set(() => CurrentTabDataSize, ref _currentTabDataSize, value); }
        }

        private string _allDataSize;

        public string AllDataSize
        {
            get { return _allDataSize; }
            set { Set(() => AllDataSize, ref _allDataSize, value); }
        }

        private string _exportedDataSize;

        /// <summary>
        /// Size shown on the completion screen. It is left unchanged if ExportDataTypes holds a
        /// value outside the three handled cases.
        /// </summary>
        public string ExportedDataSize
        {
            get { return _exportedDataSize; }
            set { Set(() => ExportedDataSize, ref _exportedDataSize, value); }
        }

        private DateTime _exportStartTime;

        public ExportPopupViewModel(ILogger logger, IScanResultsViewModel scanResults, IExportDataProvider exportDataProvider,
            RecoveryStateViewModel recoveryStateViewModel, IDialogService dialogService)
            : base(logger)
        {
            ScanResults = scanResults;
            _exportDataProvider = exportDataProvider;
            _recoveryStateViewModel = recoveryStateViewModel;
            _dialogService = dialogService;
            // A CancelOperationMessage of the Import type cancels this export; messages of other
            // types are ignored.
            this.MessengerInstance.Register<CancelOperationMessage>(this, (m) =>
            {
                if (m.Type == CancelOperationMessage.OperationType.Import)
                    CancelExport();
            });
        }

        /// <summary>
        /// Resets the form each time the dialog loads: Selected mode, CSV format, fresh size
        /// strings and the Documents folder.
        /// </summary>
        protected override async Task ExecuteOnLoad()
        {
            await base.ExecuteOnLoad();

            // Setting the mode before the format matters, because the format setter may force the
            // mode back to Selected.
            ExportDataTypes = ExportRestoreDataTypes.Selected;
            ExportFormatType = ExportFormatType.CSV;

            SelectedDataSize = ScanResults.SelectedItemsSize;
            CurrentTabDataSize = ScanResults.CurrentItemsSize;
            AllDataSize = ScanResults.TotalItemsSize;
            SetDefaultExportPath();
            // Called explicitly because the ExportFormatType setter reruns this check only when
            // the value changes. If CSV was already set, the flag would otherwise not be
            // recomputed for this load.
            SetCanExportCurrentTab();
        }

        /// <summary>
        /// Falls back to the user's Documents folder. The result of the access check is not acted
        /// on here, unlike in BrowseCommand.
        /// </summary>
        private void SetDefaultExportPath ()
        {
            ExportLocationPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            _exportDirectoryInfo = new DirectoryInfo(ExportLocationPath);
            FolderUtils.TryEnsureExportAccessControl(_exportDirectoryInfo, _logger);
        }
    }
}
