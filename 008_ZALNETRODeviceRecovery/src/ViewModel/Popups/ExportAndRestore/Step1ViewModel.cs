/*
 * Offers three modes (export to desktop, restore to device, print to PDF) and forwards the wizard
 * to the one the user picks. On entry it shows the state bar and navigation and rebuilds the mode
 * list with nothing selected. It also clears IsOptionSelected, which keeps Next disabled. An
 * ExportOptionSelectedMessage sets the flag again. Next then takes the first selected mode, sends
 * its header in a TabNavigationMessage and steps the parent tab forward with that mode's step
 * value.
 */
using ED.Shared.Utils;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.DeviceRecovery.Infrastructure;
using ZALNETRO.DeviceRecovery.Messages;
using Ninject.Extensions.Logging;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using ZALNETRO.DeviceRecovery.ViewModel.ExportRestore;
using ZALNETRO.RestoreLib;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.ExportAndRestore
{
    public class Step1ViewModel : TabStepViewModelBase
    {
        private RelayCommand _nextStepCommand;
        private RelayCommand _navigateBack;
        private bool _isOptionSelected;
        public ObservableCollection<Mode> AvailableModes { get; private set; } = new ObservableCollection<Mode>();

        public Step1ViewModel(ILogger logger) : base(logger)
        {
            StepEnumName = StepNamesEnum.ExportAndRestoreStep1;
            IsStepVisible = true;
            CanGoToPreviousStep = true;

            // The message carries no mode, so it only enables Next; which mode is chosen is still
            // read from the IsSelected flags in AvailableModes.
            MessengerInstance.Register<ExportOptionSelectedMessage>(this, message =>
            {
                IsOptionSelected = true;
                NextStepCommand.RaiseCanExecuteChanged();
            });
        }

        public override void OnStepEntered(object state)
        {
            IsStepCompleted = true;
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.StateBar, true));
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.Navigation, true));
            base.OnStepEntered(state);
            // The list is rebuilt before the flag is cleared, so selections from an earlier visit
            // are dropped and Next stays disabled until a new selection message arrives.
            RefreshAvailableModes();
            IsOptionSelected = false;
        }

        public bool IsOptionSelected
        {
            get => _isOptionSelected;
            set
            {
                Set(() => IsOptionSelected, ref _isOptionSelected, value);
                // Tells bound controls to re-evaluate Next's can-execute delegate, which returns
                // exactly this flag.
                NextStepCommand.RaiseCanExecuteChanged();
            }
        }

        public override RelayCommand NextStepCommand => _nextStepCommand ?? (_nextStepCommand = new RelayCommand(() =>
        {
            // If the flag is set but no mode has IsSelected, Next returns without navigating.
            var selectedMode = AvailableModes.FirstOrDefault(a => a.IsSelected);
            if (selectedMode == null)
            {
                return;
            }

            MessengerInstance.Send(new TabNavigationMessage(selectedMode.Header));
            // The mode's ModeSteps value is handed on as the state for the forward step.
            ParentTab.StepForward(selectedMode.Step);
        },
            () =>
                IsOptionSelected));

        public override RelayCommand NavigateBackCommand => _navigateBack ?? (_navigateBack = new RelayCommand(() =>
        {
            ParentTab.StepBack(false);
        }));

        public override int Order => 10;

        public override string StepName => "ExportAndRestoreStep1";

        public void RefreshAvailableModes()
        {
            // A new collection replaces the old one rather than being cleared, and the
            // auto-property raises nothing, so the explicit RaisePropertyChanged below is what
            // rebinds the view.
            AvailableModes = new ObservableCollection<Mode>
            {
                new Mode
                {
                    Step = ModeSteps.ExportMode,
                    Header = GetLocalizedString("ExportToDesktopTitle"),
                    Description = GetLocalizedString("ProductComparisonExportRecoveredDataTooltip"),
                    ImageBrush = GetLocalized<Brush>("ExportToDesktopImage"),
                    IsSelected = false
                },
                new Mode
                {
                    Step = ModeSteps.RestoreMode,
                    Header = GetLocalizedString("RestoreToDeviceTitle"),
                    Description = GetLocalizedString("RestoreDataToIosDevice"),
                    ImageBrush = GetLocalized<Brush>("ScanFromDeviceHoveredIcon"),
                    IsSelected = false
                },
                new Mode
                {
                    Step = ModeSteps.PrintPdfMode,
                    Header = GetLocalizedString("PrintToPdfTitle"),
                    Description = GetLocalizedString("SaveDataAsPdf"),
                    ImageBrush = GetLocalized<Brush>("PrintToPdfImage"),
                    IsSelected = false
                },
            };
            RaisePropertyChanged(() => AvailableModes);
        }
    }
}
