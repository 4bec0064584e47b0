/*
 * Runs the mode chosen in the first step: export to a folder, print to PDF or restore to a device,
 * each through a popup view model fetched from the service locator. OnStepEntered takes a
 * ModeSteps state and sets StepEnumName for export and PDF; for restore it sends
 * RestoreJourneyMessage(false). The registered handler then switches StepEnumName between the
 * before-you-restore popup and the default value. Next checks free space, sets IsBusy and runs the
 * operation. After a successful export, StepEnumName becomes ExportCompleted and the next press
 * opens the export folder in Explorer. Back pauses a busy operation while asking whether to cancel
 * it.
 */
using ED.Shared.Utils;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.ExportLib;
using ZALNETRO.Tracking;
using ZALNETRO.DeviceRecovery.Infrastructure;
using ZALNETRO.DeviceRecovery.Messages;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using ZALNETRO.UIComponents.Extensions;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Input;
using ZALNETRO.DeviceRecovery.ViewModel.ExportRestore;
using ZALNETRO.RestoreLib;
using ZALNETRO.Utils;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.ExportAndRestore
{
    public class Step2ViewModel : TabStepViewModelBase
    {
        private ModeSteps _currentStep;
        private RelayCommand _navigateBack;
        private RelayCommand _nextStepCommand;
        private ICommand _cancelExport;
        private readonly IDialogService _dialogService;
        private readonly IMixPanelAnalyticsApi _mixPanelAnalyticsApi;
        /// <summary>
        /// Set only after a successful export and read only when Next is pressed in the
        /// ExportCompleted state.
        /// </summary>
        private string _exportPath;

        public Step2ViewModel(IDialogService dialogService,
            ILogger logger) : base(logger)
        {
            IsStepVisible = false;
            _dialogService = dialogService;
            CanGoToPreviousStep = true;
            _mixPanelAnalyticsApi = CommonServiceLocator.ServiceLocator.Current.GetInstance<IMixPanelAnalyticsApi>();
            MessengerInstance.Register<RestoreJourneyMessage>(this, m =>
            {
                // The RestoreJourneyMessage(false) sent from OnStepEntered in restore mode also
                // reaches this handler, so StepEnumName resets to default there. A message with
                // IsRestoreReady true switches it to the before-you-restore popup.
                if (m.IsRestoreReady)
                {
                    StepEnumName = StepNamesEnum.ExportAndRestoreStep2_BeforeYouRestoreExportPopup;
                }
                else
                {
                    StepEnumName = default(StepNamesEnum);
                }
            }, false);
        }

        public override int Order => 11;

        public override string StepName => "ExportAndRestoreStep2";

        public ModeSteps CurrentStep
        {
            get => _currentStep;
            set
            {
                Set(() => CurrentStep, ref _currentStep, value);
            }
        }
        /// <summary>
        /// The state must be a boxed ModeSteps, or the unboxing cast throws. Nothing is awaited, so
        /// all the work finishes before the method returns.
        /// </summary>
        public override async void OnStepEntered(object state)
        {
            CurrentStep = (ModeSteps)state;

            if (CurrentStep == ModeSteps.ExportMode)
            {
                StepEnumName = StepNamesEnum.ExportAndRestoreStep2_ExportDataToComputerPopup;
            }
            else if (CurrentStep == ModeSteps.PrintPdfMode)
            {
                StepEnumName = StepNamesEnum.ExportAndRestoreStep2_PrintToPdfPopup;
            }
            else if (CurrentStep == ModeSteps.RestoreMode)
            {
                MessengerInstance.Send(new RestoreJourneyMessage(false));
            }
        }

        public override RelayCommand NavigateBackCommand
        {
            get
            {
                return _navigateBack ?? (_navigateBack = new RelayCommand(async () =>
                {
                    // Each mode resolves its own popup view model. Restore mode stops listening
                    // for the device only once the step is really left.
                    IExportRestoreUtils currentProcess = null;

                    if (CurrentStep == ModeSteps.ExportMode)
                    {
                        currentProcess = CommonServiceLocator.ServiceLocator.Current.GetInstance<ExportPopupViewModel>();
                    }
                    else if (CurrentStep == ModeSteps.PrintPdfMode)
                    {
                        currentProcess = CommonServiceLocator.ServiceLocator.Current.GetInstance<PrintToPdfPopupViewModel>();
                    }
                    else if (CurrentStep == ModeSteps.RestoreMode)
                    {
                        currentProcess = CommonServiceLocator.ServiceLocator.Current.GetInstance<RestorePopupViewModel>();
                    }

                    // Pausing first keeps the operation from advancing while the confirmation
                    // dialog is open.
                    if (currentProcess.IsOperationBusy)
                    {
                        currentProcess.Pause();
                        var result = await this._dialogService.ShowDialogAsync(this, new CancelExportConfirmationPopupViewModel(_logger));
                        // The result is a bool?. Only an explicit true cancels; false or a
                        // dismissed dialog (null) resumes the operation and stays on this step.
                        if (result == true)
                        {
                            currentProcess.CancelTask();
                        }
                        else
                        {
                            currentProcess.Resume();
                            return;
                        }
                    }

                    (currentProcess as IRestoreUtils)?.UnregisterDeviceConnection();
                    this.ParentTab.StepBack(null);
                }));
            }
        }

        public override RelayCommand NextStepCommand => _nextStepCommand ?? (_nextStepCommand = new RelayCommand(async () =>
                                                           {
                                                               // In the completed state Next opens the saved folder
                                                               // instead of exporting again. A failed Explorer
                                                               // launch is swallowed, and the step stays completed.
                                                               if (StepEnumName == StepNamesEnum.ExportAndRestoreStep2_ExportCompleted)
                                                               {
                                                                   if (string.IsNullOrEmpty(_exportPath))
                                                                   {
                                                                       return;
                                                                   }
                                                                   try
                                                                   {
                                                                       Process.Start("explorer.exe", _exportPath);
                                                                   }
                                                                   catch (Exception e)
                                                                   {

                                                                   }
                                                                   return;
                                                               }
                                                               try
                                                               {
                                                                   // The space check runs before IsBusy is set. If it
                                                                   // returns early, the finally block still clears
                                                                   // IsBusy, which is harmless.
                                                                   if (CurrentStep == ModeSteps.ExportMode)
                                                                   {
                                                                       var vmExport = CommonServiceLocator.ServiceLocator.Current.GetInstance<ExportPopupViewModel>();
                                                                       var isNotEnoughFreeSpace =
                                                                           await
                                                                               DoesDriveHasNotEnoughSpaceForExport(vmExport.ExportLocationPath, vmExport.ExportDataTypes);
                                                                       if (isNotEnoughFreeSpace)
                                                                           return;
                                                                       // StepEnumName is cleared while the operation runs
                                                                       // and becomes ExportCompleted only on success; any
                                                                       // other outcome leaves it at default.
                                                                       StepEnumName = default(StepNamesEnum);
                                                                       IsBusy = true;
                                                                       // Export's own result: HasOperationSucceeded stays true after an earlier success.
                                                                       if (await vmExport.Export())
                                                                       {
                                                                           StepEnumName =
                                                                               StepNamesEnum
                                                                                   .ExportAndRestoreStep2_ExportCompleted;
                                                                           _exportPath = vmExport.ExportLocationPath;
                                                                       }
                                                                   }
                                                                   else if (CurrentStep == ModeSteps.PrintPdfMode)
                                                                   {
                                                                       var printVmExport = CommonServiceLocator.ServiceLocator.Current.GetInstance<PrintToPdfPopupViewModel>();
                                                                       var isNotEnoughFreeSpace =
                                                                           await
                                                                               DoesDriveHasNotEnoughSpaceForExport(printVmExport.ExportLocationPath, printVmExport.ExportDataTypes);
                                                                       if (isNotEnoughFreeSpace)
                                                                           return;
                                                                       StepEnumName = default(StepNamesEnum);
                                                                       IsBusy = true;
                                                                       // The PDF result is not examined, so StepEnumName
                                                                       // stays at default afterwards and no completed state
                                                                       // is shown.
                                                                       await printVmExport.PrintToPdf();
                                                                   }
                                                                   else if (CurrentStep == ModeSteps.RestoreMode)
                                                                   {
                                                                       StepEnumName = default(StepNamesEnum);
                                                                       IsBusy = true;
                                                                       var vmRestore = CommonServiceLocator.ServiceLocator.Current.GetInstance<RestorePopupViewModel>();
                                                                       // Holding left Shift at the moment Next runs passes
                                                                       // true to ExecuteRestore; otherwise it passes false.
                                                                       if (Keyboard.IsKeyDown(Key.LeftShift))
                                                                       {
                                                                           await vmRestore.ExecuteRestore(true);
                                                                       }
                                                                       else
                                                                       {
                                                                           await vmRestore.ExecuteRestore(false);
                                                                       }
                                                                   }
                                                               }
                                                               catch (Exception e)
                                                               {
                                                                   _logger.ErrorException($"An error occured when trying to export/restore/printpdf, step is {CurrentStep.ToString()}", e);
                                                               }
                                                               finally
                                                               {
                                                                   IsBusy = false;
                                                               }

                                                               
                                                           }));

        /// <summary>
        /// Returns true, after showing the low-space dialog, only when the export drive is found
        /// and its free space is below the size of the items to export. For example, 2 GB selected
        /// and 1.5 GB free gives true. An empty path, or a root matching no listed drive, gives
        /// false and the export proceeds.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> DoesDriveHasNotEnoughSpaceForExport(string exportPath, ExportRestoreDataTypes dataTypes)
        {
            if (string.IsNullOrEmpty(exportPath))
            {
                return false;
            }
            var shell = CommonServiceLocator.ServiceLocator.Current.GetInstance<ShellViewModel>();
            // Chooses which scan total to compare against the free space: All uses the total size,
            // Current the current items, and any other value the selected items.
            ulong size = dataTypes == ExportRestoreDataTypes.All ? shell.ScanResults.TotalItemsSizeOnDisk
                : dataTypes == ExportRestoreDataTypes.Current ? shell.ScanResults.CurrentItemsSizeOnDisk
                : shell.ScanResults.SelectedItemsSizeOnDisk;
            var directoryInfo = new DirectoryInfo(exportPath);
            // For example, "D:\Exports\Run1" gives "D:\", which has the same form as
            // DriveInfo.Name. A UNC root such as "\\server\share" matches no listed drive, so
            // freeSpace is null and the check passes.
            string exportDrive = Path.GetPathRoot(directoryInfo.FullName);
            var selectedDrive = DriveInfo.GetDrives().FirstOrDefault(x => x.Name == exportDrive);
            var freeSpace = selectedDrive?.AvailableFreeSpace;
            if (freeSpace.HasValue && freeSpace.Value < (long)size)
            {
                var vmLowDiskSpace = new NotEnoughFreeSpaceForExportPopupViewModel(_logger)
                {
                    DriveName = exportDrive,
                    FreeSpaceRequired = (long)size,
                    FreeSpaceRequiredStr = FormatUtils.FormatFileSize(size)
                };
                // The dialog is owned by the shell view model, not by this step. Returning true
                // makes Next stop before any work starts.
                await _dialogService.ShowDialogAsync(shell, vmLowDiskSpace);
                return true;
            }

            return false;
        }
    }
}
