/*
 * Backs a dialog shown when the license's device count is exceeded. When it loads, it fills
 * MainMessage from a localized template using the current license mode. Its one command closes
 * with true.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System.Threading.Tasks;
using System.Windows.Input;
namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public class DeviceCountExceededPopupViewModel : CommonDialogViewModel, IModalDialogViewModel
    {
        /// <summary>
        /// The injected license info is read only in ExecuteOnLoad.
        /// </summary>
        private readonly ILicenseInfoViewModel _licenseInfoViewModel;
        private string _mainMessage;

        public string MainMessage
        {
            get { return _mainMessage; }
            set { Set(() => MainMessage, ref _mainMessage, value); }
        }

        #region Commands
        private ICommand _upgradeCommand;
        public ICommand UpgradeCommand
        {
            get
            {
                return _upgradeCommand ?? (_upgradeCommand =
                    new RelayCommand(() =>
                    {
                        DialogResult = true;
                    }));
            }
        }

        #endregion

        public DeviceCountExceededPopupViewModel(ILogger logger, ILicenseInfoViewModel licenseInfoViewModel) : base(logger)
        {
            _licenseInfoViewModel = licenseInfoViewModel;
        }

        protected override Task ExecuteOnLoad()
        {
            LicenseMode licenseMode = _licenseInfoViewModel.Mode;
            // The mode is passed three times. {0} receives the enum's name, and {1} and {2}
            // receive its integer value. For example, a member whose value is 3 fills {0} with its
            // name and both {1} and {2} with 3.
            MainMessage = string.Format(this.GetLocalizedString("DeviceCountExceededPopupMainMessage"), licenseMode, (int)licenseMode, (int)licenseMode);

            // All the work is synchronous, so an already completed task is returned.
            return Task.FromResult(0);
        }
    }
}
