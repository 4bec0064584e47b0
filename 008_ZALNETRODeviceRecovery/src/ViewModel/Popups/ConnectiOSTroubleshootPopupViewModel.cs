/*
 * Backs a two-screen troubleshooting dialog for connecting an iOS device. The next and back
 * commands only toggle Show2ndScreen, which switches the content without closing the dialog. Every
 * other command closes with false. One of them then runs the shell's iTunes command, and another
 * opens a mailto link through the OS shell.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System.Diagnostics;
using System.Windows.Input;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public class ConnectiOSTroubleshootPopupViewModel : CommonDialogViewModel, IModalDialogViewModel
    {
        #region Commands

        private ICommand _goToItunesCommand;
        public ICommand GoToItunesCommand
        {
            get
            {
                return _goToItunesCommand ?? (_goToItunesCommand =
                    new RelayCommand(() =>
                    {
                        // The result is set before the shell command runs, so the dialog is
                        // already marked closed when iTunes handling starts.
                        DialogResult = false;
                        // ShellViewModel is taken from the global service locator when the command
                        // runs rather than injected, and its command is executed with a null
                        // parameter.
                        CommonServiceLocator.ServiceLocator.Current.GetInstance<ShellViewModel>().GoToITunesCommand.Execute(null);

                    }));
            }
        }

        private ICommand _emailUsCommand;
        public ICommand EmailUs
        {
            get
            {
                return _emailUsCommand ?? (_emailUsCommand =
                    new RelayCommand(() =>
                    {
                        DialogResult = false;

                        // Any exception from launching the mail handler is swallowed, for example
                        // when no mail program is associated. The command therefore never throws
                        // after the result has been set.
                        try
                        {
                            Process.Start("mailto:support@example-vendor.example");
                        }
                        catch { }
                    }));
            }
        }

        private ICommand _nextStepCommand;
        public ICommand NextStepCommand
        {
            get
            {
                return _nextStepCommand ?? (_nextStepCommand =
                    new RelayCommand(() =>
                    {
                        Show2ndScreen = true;
                    }));
            }
        }

        private ICommand _goBackCommand;
        public ICommand GoBackCommand
        {
            get
            {
                return _goBackCommand ?? (_goBackCommand =
                    new RelayCommand(() =>
                    {
                        Show2ndScreen = false;
                    }));
            }
        }

        /// <summary>
        /// False means the first screen and true the second. The constructor starts it false, and
        /// only NextStepCommand and GoBackCommand change it.
        /// </summary>
        private bool _show2ndScreen;
        public bool Show2ndScreen
        {
            get { return _show2ndScreen; }
            set { Set(() => Show2ndScreen, ref _show2ndScreen, value); }
        }

        private ICommand _closeCommand;
        public ICommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand =
                    new RelayCommand(() =>
                    {
                        DialogResult = false;
                    }));
            }
        }
        #endregion
        public ConnectiOSTroubleshootPopupViewModel(ILogger logger) : base(logger)
        {
            Show2ndScreen = false;
        }


    }
}
