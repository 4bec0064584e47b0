/*
 * Represents one selectable option in the export-and-restore popup. It holds a header, a
 * description, an image brush, a selection flag and the step it stands for. Running
 * SelectOptionCommand marks the option selected and broadcasts its step in an
 * ExportOptionSelectedMessage, so recipients learn which option was chosen.
 */
using GalaSoft.MvvmLight;
using ZALNETRO.DeviceRecovery.Infrastructure;
using ZALNETRO.DeviceRecovery.Messages;
using System.Windows.Input;
using System.Windows.Media;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.ExportAndRestore
{
    
    public class Mode : ViewModelBase
    {
        public Mode()
        {
        }

        #region Properties

        private string _header;
        public string Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }

        private Brush _imageBrush;
        public Brush ImageBrush
        {
            get { return _imageBrush; }
            set { Set(() => ImageBrush, ref _imageBrush, value); }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        /// <summary>
        /// Carried by the selection message. Each option instance is expected to hold its own step
        /// value.
        /// </summary>
        private ModeSteps _step;

        public ModeSteps Step
        {
            get { return _step; }
            set { Set(() => Step, ref _step, value); }
        }

        private ICommand _selectOptionCommand;
        public ICommand SelectOptionCommand
        {
            get
            {
                // Uses GalaSoft.MvvmLight.Command's RelayCommand, unlike the CommandWpf variant
                // used by the popup view models.
                return _selectOptionCommand ?? (_selectOptionCommand =
                    new GalaSoft.MvvmLight.Command.RelayCommand(() =>
                    {
                        // Only sets this option's flag to true; nothing in this class ever sets it
                        // back to false.
                        IsSelected = true;
                        // Sends the backing field, which holds the current Step value.
                        MessengerInstance.Send(new ExportOptionSelectedMessage(_step));
                    }));
            }
        }
        #endregion
    }
}
