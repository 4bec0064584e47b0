/*
 * Two-factor confirmation step of the iCloud login. The user types a code, and Next becomes
 * available once it is six characters long. Running Next submits the code for the Apple ID already
 * held by the iCloud client. On success the Apple ID is added to the user session, and the flow
 * either closes the popup or moves the parent tab forward. On failure the code is cleared and an
 * error flag is raised. After the fourth failure the user is removed from the session, an error
 * dialog opens and the flow is left. Outcomes and exceptions are reported to analytics.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.Apple.Icloud;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Tracking;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.iCloudLogin
{
    public class ICloudLoginStep3 : CommonViewModel
    {
        private readonly IIcloudClient _iCloudClient;
        private readonly IMixPanelAnalyticsApi _mixPanelAnalyticsApi;
        private readonly IIcloudUserSessionUtils _icloudUserSessionUtils;

        private RelayCommand _nextCommand;

        /// <summary>
        /// Must be set before Next runs. Its runtime type decides whether success closes a popup or
        /// advances a step.
        /// </summary>
        public TabWithStepsViewModelBase ParentTab;

        /// <summary>
        /// Counts failed submissions made through Next. It is public and settable, so the limit
        /// applies to whatever value it holds at the time.
        /// </summary>
        public int NbLoginAttempts { get; set; }

        private string _confirmationCode;

        public string ConfirmationCode
        {
            get { return _confirmationCode;}
            set
            {
                Set(() => ConfirmationCode, ref _confirmationCode, value);
                // Re-evaluates CanEnableButtonContinue on every edit, so the Next button follows
                // the code's length.
                Next.RaiseCanExecuteChanged();

                // Any edit clears a previously shown error.
                if (IsConfirmationCodeError)
                {
                    IsConfirmationCodeError = false;
                }
            }
        }

        private bool _isConfirmationCodeError;

        public bool IsConfirmationCodeError
        {
            get
            {
                return _isConfirmationCodeError;
            }
            set
            {
                Set(() => IsConfirmationCodeError, ref _isConfirmationCodeError, value);
            }
        }

        public RelayCommand Next
        {
            get
            {
                return _nextCommand ?? (_nextCommand = new RelayCommand(async () =>
                {
                    _logger.Info("A confirmation code has been entered");
                    // Without login details the command does nothing, because the Apple ID comes
                    // from them.
                    if (_iCloudClient.LoginDetails != null) {
                        var loginSuccess = await TryLoginWithConfirmationCode();
                        if (loginSuccess)
                        {
                            _icloudUserSessionUtils.AddOrUpdateUserToSession(_iCloudClient.LoginDetails.AppleId);
                            // Under a TabViewModel parent, success closes the popup with true;
                            // under any other parent it moves on to the next step.
                            if (ParentTab is TabViewModel)
                            {
                                MessengerInstance.Send(new ClosePopupWithStepsMessage(true));
                            }
                            else
                            {
                                ParentTab.StepForward();
                            }
                        }
                        else
                        {
                            // The order matters here: the ConfirmationCode setter clears the error
                            // flag, so the flag is raised only afterwards to keep the error
                            // visible. The empty code also disables Next again.
                            ConfirmationCode = string.Empty;
                            IsConfirmationCodeError = true;
                            NbLoginAttempts += 1;
                            // Counting from 0, failures one to three allow another try. The fourth
                            // failure makes the count 4 and ends the attempt.
                            if (NbLoginAttempts > 3)
                            {
                                _logger.Info("Two-factor authentication maximum failed attempts has been reached");
                                _icloudUserSessionUtils.RemoveUserFromSession(_iCloudClient.LoginDetails.AppleId);
                                MessengerInstance.Send(
                                    new OpenPopupMessage(OpenPopupMessage.PopupType.GeneralExceptionDialog,
                                        GetLocalizedString("UnableToLogInTitle"),
                                        GetLocalizedString("TooManyWrong2FaCodeEntered")));
                                // Mirrors the success branch: a popup is closed with false, and
                                // any other parent sends the shell back to its first tab.
                                if (ParentTab is TabViewModel)
                                {
                                    MessengerInstance.Send(new ClosePopupWithStepsMessage(false));
                                }
                                else
                                {
                                    // The shell is fetched from the service locator rather than
                                    // injected.
                                    var shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();
                                    shellViewModel.GoToFirstTab();
                                }
                            }
                        }
                    }
                }, CanEnableButtonContinue));
            }
        }

        private bool CanEnableButtonContinue()
        {
            // True only for a non-null code of exactly six characters, for example "123456". A
            // null code makes the comparison with 6 false.
            return ConfirmationCode?.ToCharArray().Length == 6 && ConfirmationCode?.IndexOf(string.Empty, StringComparison.Ordinal) == 0;
        }

        public ICloudLoginStep3(ILogger logger, IIcloudClient iCloudClient, IMixPanelAnalyticsApi mixPanelAnalyticsApi, IIcloudUserSessionUtils icloudUserSessionUtils) : base(logger)
        {
            _iCloudClient = iCloudClient;
            _mixPanelAnalyticsApi = mixPanelAnalyticsApi;
            _icloudUserSessionUtils = icloudUserSessionUtils;
        }

        /// <summary>
        /// Returns true only when the response reports both Errors.Success and result.success as
        /// true. A missing Errors.Success, a false Errors.Success, a failed result or any exception
        /// all yield false.
        /// </summary>
        private async Task<bool> TryLoginWithConfirmationCode()
        {
            var twoFaSuccess = false;

            try
            {
                // IsBusy covers the network call. The finally block clears it again in case the
                // submit throws.
                IsBusy = true;

                _logger.Info("Sending Two-factor authentication confirmation code");
                // Reads the backing field, which holds the code as typed when Next ran.
                // CancellationToken.None means the call cannot be cancelled.
                var result2FASubmitCode = await _iCloudClient.TrySubmit2FA(_iCloudClient.LoginDetails.AppleId, _confirmationCode, CancellationToken.None);

                IsBusy = false;

                if (result2FASubmitCode.Errors.Success.HasValue)
                {
                    if (result2FASubmitCode.Errors.Success.Value)
                    {
                        if (result2FASubmitCode.result.success)
                        {
                            await _mixPanelAnalyticsApi.PublishiCloud2FALoginProcessEvent(true, null);
                            _logger.Info(result2FASubmitCode.result.message);
                            _logger.Info("Sending Two-factor authentication succeeded, going to next step...");
                            twoFaSuccess = true;
                        }
                        else
                        {
                            await _mixPanelAnalyticsApi.PublishiCloud2FALoginProcessEvent(false,
                                result2FASubmitCode.result.error);
                            _logger.Info("Two-factor authentication confirmation code failed");
                            _logger.Info(result2FASubmitCode.result.message);
                            _logger.Info(result2FASubmitCode.result.error);
                        }
                    }
                    else
                    {
                        await _mixPanelAnalyticsApi.PublishiCloud2FALoginProcessEvent(false,
                            result2FASubmitCode.result.error);
                        _logger.Info("Sending Two-factor authentication task processing failed");
                        _logger.Info(
                            $"Sending Two-factor authentication Message : {result2FASubmitCode.Errors?.Message}");
                        _logger.Info(
                            $"Sending Two-factor authentication Error : {result2FASubmitCode.Errors?.Error}");
                    }
                }
                else
                {
                    // Reached when the response carries no Errors.Success value. It is logged and
                    // published the same way as an explicit false.
                    await _mixPanelAnalyticsApi.PublishiCloud2FALoginProcessEvent(false,
                        result2FASubmitCode.result.error);
                    _logger.Info("Sending Two-factor authentication task processing failed");
                    _logger.Info(
                        $"Sending Two-factor authentication Message : {result2FASubmitCode.Errors?.Message}");
                    _logger.Info(
                        $"Sending Two-factor authentication Error : {result2FASubmitCode.Errors?.Error}");
                }
            }
            catch (WebException wex)
            {
                // Network failures are logged and sent as crash reports instead of being rethrown,
                // so Next sees an ordinary failed attempt and counts it.
                twoFaSuccess = false;
                _logger.InfoException(wex.Message, wex);
                await _mixPanelAnalyticsApi.PublishCrashReport(wex.Message, wex.Source, wex.StackTrace, wex.InnerException?.ToString());
            }
            catch (Exception ex)
            {
                // Any other exception takes the same path and also counts as a failed attempt.
                twoFaSuccess = false;
                _logger.InfoException(ex.Message, ex);
                await _mixPanelAnalyticsApi.PublishCrashReport(ex.Message, ex.Source, ex.StackTrace, ex.InnerException?.ToString());
            }
            finally
            {
                IsBusy = false;
            }

            return twoFaSuccess;
        }
    }
}
