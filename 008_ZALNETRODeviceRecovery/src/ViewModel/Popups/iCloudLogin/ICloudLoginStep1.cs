/*
 * Runs the first iCloud sign-in step: it takes an Apple ID and password, then either jumps
 * straight to step 4 for an account already signed in on the recover-from-iCloud tab, or registers
 * the account and calls TryLogin on the iCloud client. Each login outcome then closes the sign-in
 * popup, advances the parent tab, starts a two-factor challenge, opens a popup through the
 * messenger, or sets the IsDetailsError or IsServiceDown flag the view binds to. Tab items are
 * hidden when an attempt starts and shown again whenever it ends marked as an error, and in that
 * case the Apple ID is also removed from the session list. Step1ViewModel sets ParentTab and
 * resets the flags on each step entry, before the login command can run.
 */
using ZALNETRO.Apple.Icloud;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIcloud;
using ZALNETRO.Enums;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Tracking;
using ZALNETRO.UIComponents.Extensions;
using MvvmDialogs;
using Ninject;
using Ninject.Extensions.Logging;
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.iCloudLogin
{
    public class ICloudLoginStep1 : CommonViewModel
    {
        /// <summary>
        /// Opened only through ForgotIdCommand, by sending an OpenInternetLinkMessage.
        /// </summary>
        private const string ForgotAppleIdLink = "https://iforgot.apple.com/cgi-bin/iforgot.cgi" ;
        /// <summary>
        /// Same instance the wrapping Step1ViewModel holds; TryLoginCommand writes LoginDetails
        /// before each attempt, and Step1ViewModel reads the Apple ID back from it on entry.
        /// </summary>
        private readonly ZALNETRO.Apple.Icloud.IIcloudClient _icloudClient;
        /// <summary>
        /// Session list of Apple IDs: queried for the repeat-login shortcut, updated after a full
        /// sign-in, and pruned in the finally block when an attempt ends in error.
        /// </summary>
        private readonly ZALNETRO.Apple.Icloud.IIcloudUserSessionUtils _icloudUserSessionUtils;
        private readonly ZALNETRO.Tracking.IMixPanelAnalyticsApi _mixPanelAnalyticsApi;
        private readonly MvvmDialogs.IDialogService _dialogService;

        #region Private members
        /// <summary>
        /// Backs IsDetailsError, which is set only for unable-to-login when the API message does
        /// not point to the password-reset site.
        /// </summary>
        private bool _isDetailsError;
        /// <summary>
        /// Backs IsServiceDown, which is set when the login call is not reported as processed and
        /// the error code is not the attempt-limit code.
        /// </summary>
        private bool _isServiceDown;
        /// <summary>
        /// Backs IsLoggingIn, true only from the passed input check until the finally block of the
        /// login attempt.
        /// </summary>
        private bool _isLoggingIn;
        private bool _isLoginEditable;

        #endregion

        /// <summary>
        /// Only stores the services; no flag reset or network call happens here, because
        /// Step1ViewModel does the per-entry resets.
        /// </summary>
        public ICloudLoginStep1(ILogger logger, IMixPanelAnalyticsApi mixPanelAnalyticsApi,
                                IIcloudClient icloudClient,
                                IIcloudUserSessionUtils icloudUserSessionUtils,
                                MvvmDialogs.IDialogService dialogService)
            : base(logger)
        {
            _mixPanelAnalyticsApi = mixPanelAnalyticsApi;
            _icloudClient = icloudClient;
            _icloudUserSessionUtils = icloudUserSessionUtils;
            _dialogService = dialogService;
        }

        #region Public properties
        /// <summary>
        /// Prefilled by Step1ViewModel from the client's stored login details, and overwritten by
        /// TryLoginCommand when it receives a string array.
        /// </summary>
        private string _appleId;

        public string AppleId
        {
            get
            {
                return _appleId;
            }
            set
            {
                Set(() => AppleId, ref _appleId, value);

                // Runs after Set on every assignment, even one with an unchanged value, so any
                // edit of the Apple ID, including Step1ViewModel's prefill, hides a previously
                // shown error.
                RemoveLastDisplayedError();
            }
        }

        public bool IsDetailsError
        {
            get
            {
                return _isDetailsError;
            }
            set
            {
                Set(() => IsDetailsError, ref _isDetailsError, value);
            }
        }

        public bool IsServiceDown
        {
            get
            {
                return _isServiceDown;
            }
            set
            {
                Set(() => IsServiceDown, ref _isServiceDown, value);
            }
        }

        public bool IsLoggingIn
        {
            get
            {
                return _isLoggingIn;
            }
            set
            {
                Set(() => IsLoggingIn, ref _isLoggingIn, value);
            }
        }

        public bool IsLoginEditable
        {
            get
            {
                return _isLoginEditable;
            }
            set
            {
                Set(() => IsLoginEditable, ref _isLoginEditable, value);
            }
        }

        /// <summary>
        /// Clears both error flags; it is called from the AppleId setter and from
        /// PasswordChangedCommand, so editing either field removes the last error.
        /// </summary>
        public void RemoveLastDisplayedError()
        {
            if (IsServiceDown)
            {
                IsServiceDown = false;
            }
            if (IsDetailsError)
            {
                IsDetailsError = false;
            }
        }

        #endregion

        #region TabViewModel

        /// <summary>
        /// Public field, so assigning it raises no change notification; Step1ViewModel copies its
        /// own ParentTab here on every entry. Its runtime type chooses the flow: the sign-in popup
        /// tab of this namespace closes the popup on success, while the recover-from-iCloud tab
        /// moves to step 4.
        /// </summary>
        public TabWithStepsViewModelBase ParentTab;

        #endregion

        #region Commands

        private ICommand _passwordChangedCommand;
        public ICommand PasswordChangedCommand
        {
            get
            {
                // Created on first access and cached; invoking it clears the last error, which is
                // what the AppleId setter does for the other field.
                return _passwordChangedCommand ?? (_passwordChangedCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => RemoveLastDisplayedError()));
            }
        }

        private ICommand _tryLoginCommand;
        public ICommand TryLoginCommand
        {
            get
            {
                // The async lambda runs as an async void action, so whoever invokes the command
                // does not wait for it; failures from the login calls are handled by the try/catch
                // inside.
                return _tryLoginCommand ?? (_tryLoginCommand = new GalaSoft.MvvmLight.Command.RelayCommand<object>(
                    async obj =>
                    {
                        // Tab items stay hidden for the whole attempt; the empty-input return and
                        // every path that sets errorLogin show them again.
                        MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.TabItems, false));

                        // Reported before the input is checked, so clicks with empty fields are
                        // counted too.
                        await _mixPanelAnalyticsApi.PublishGUIControlEvent(ApplicationNames.IosRecovery, "Recover from iCloud", "Try to login", "clicked");

                        string password = null;

                        // obj is expected to be either the PasswordBox itself or a string array
                        // holding the Apple ID and the password; anything else leaves password
                        // null and ends at the input check.
                        var passwordBox = obj as PasswordBox;
                        if (passwordBox != null)
                            password = passwordBox.Password;

                        // A two-element array replaces AppleId, which also clears shown errors
                        // through the setter; an array of any other length is ignored.
                        var array = obj as string[];
                        if (array != null && array.Length == 2)
                        {
                            AppleId = array[0];
                            password = array[1];
                        }

                        // An empty Apple ID or password ends the attempt before the try block is
                        // entered, so the finally block does not run and the tab items are shown
                        // again here instead.
                        if (string.IsNullOrEmpty(AppleId) || string.IsNullOrEmpty(password))
                        {
                            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.TabItems, true));
                            return;
                        }

                        // Set only after the input passes the check; the finally block is the
                        // single place it returns to false.
                        IsLoggingIn = true;

                        // Set on each failure path before it exits; the finally block uses it to
                        // drop the Apple ID from the session list and show the tab items again.
                        var errorLogin = false;

                        try
                        {
                            // Stored before any network call, so even after a failed attempt
                            // Step1ViewModel can read the Apple ID back from here on its next
                            // entry.
                            _icloudClient.LoginDetails = new LoginPasswordDetails { AppleId = AppleId ,Password = password };

                            // The shortcut applies only to the recover-from-iCloud tab, named in
                            // full here because the bare TabViewModel below resolves to the
                            // sign-in popup tab of this namespace, and only when a session for
                            // this Apple ID is marked successful; registration and TryLogin are
                            // both skipped.
                            if (_icloudUserSessionUtils.GetIcloudUserSessions().Any(x => x.AppleID == AppleId && x.IsLoginSuccessful) && ParentTab is Tabs.RecoverFromIcloud.TabViewModel)
                            {
                                //If tab is from recover icloud, we can go directly to step 4
                                (ParentTab as TabWithStepsViewModelBase)?.GoToStepByName("RecoverFromICloudStep4");
                                // Returns with errorLogin still false, so the finally block only
                                // clears IsLoggingIn and the session entry is kept.
                                return;
                            }

                            _logger.Info("Try to register iCloud account with the API");
                            // Registration runs on every attempt that does not take the shortcut;
                            // its outcome is only logged, only when the parent is the sign-in
                            // popup tab, and it never stops the login that follows.
                            var registerResult = await _icloudClient.TryRegisterAccount(AppleId, CancellationToken.None);


                            if (ParentTab is TabViewModel)
                            {
                                if (registerResult.success)
                                {
                                    _logger.Info("Register iCloud credentials with the API succeeded");
                                }
                                else
                                {
                                    _logger.Info("Register iCloud credentials with the API failed");
                                    _logger.Info($"Register account Message : {registerResult.message}");
                                    _logger.Info($"Register account Error : {registerResult.error}");
                                }
                            }

                            _logger.Info("Try to log-in on iCloud");

                            // Both calls receive CancellationToken.None, so neither can be
                            // cancelled; a WebException from either one leads to the no-internet
                            // popup below.
                            var resultLogin = await _icloudClient.TryLogin(AppleId, password, CancellationToken.None);

                            // The result is read on two levels: Errors.Success must be present and
                            // true before result is read at all, and a missing or false value
                            // skips to the handling after this block.
                            if (resultLogin.Errors.Success.HasValue)
                            {
                                if (resultLogin.Errors.Success.Value)
                                {
                                    //Login successful, go to step 4
                                    if (resultLogin.result.success)
                                    {
                                        _logger.Info("Two-factor authentication not required");
                                        _logger.Info("Log-in succeeded, going to next step...");
                                        
                                        await _mixPanelAnalyticsApi.PublishiCloudLoginProcessEvent(true, false, null);

                                        // result.success true means a full sign-in without a
                                        // second factor; the Apple ID is recorded in the session
                                        // list that the shortcut check above reads.
                                        _icloudUserSessionUtils.AddOrUpdateUserToSession(AppleId);

                                       
                                        //During iphone login
                                        if (ParentTab is TabViewModel)
                                        {
                                            // use that message to notify StepsPopupViewModel
                                            MessengerInstance.Send(new ClosePopupWithStepsMessage(true));
                                            // errorLogin stays false, so the session entry added
                                            // just above survives the finally block.
                                            return;
                                        }

                                        (ParentTab as TabWithStepsViewModelBase).CurrentStep.IsStepCompleted = true;
                                        //During scan, we need to go in steps because we did not opened the pop
                                        (ParentTab as TabWithStepsViewModelBase)?.GoToStepByName("RecoverFromICloudStep4");

                                        // For any other parent tab, the current step is marked
                                        // complete and the tab jumps to step 4 by name; errorLogin
                                        // stays false here as well.
                                        return;
                                    }

                                    //Log-in failed
                                    _logger.Info("Log-in failed");
                                    _logger.Info("Check for the error returned by the API");

                                    // Reached when the call was processed but the login failed;
                                    // result.error selects one of the named cases below, and every
                                    // case ends the attempt.
                                    var error = resultLogin.result.error;
                                    //If there is an error
                                    if (!string.IsNullOrEmpty(error))
                                    {
                                        _logger.Info("Log-in : An error was returned by the API");
                                        // Exact, case-sensitive string match; an unrecognised code
                                        // falls to default, which only logs and reports it.
                                        switch (error)
                                        {
                                            // FAILURE is only logged and reported, with no popup
                                            // or error flag, so the only visible change is the tab
                                            // items coming back in the finally block.
                                            case "FAILURE":
                                                {
                                                    errorLogin = true;
                                                    _logger.Info("Log-in : following error was returned by the API :" +
                                                                 resultLogin.result.error);
                                                    await _mixPanelAnalyticsApi.PublishiCloudLoginProcessEvent(false,false,
                                                        resultLogin.result.error);

                                                    return;
                                                }
                                            // An account-locked message from the API is used as a
                                            // localisation key; without one, the whole log text,
                                            // error code included, is passed to GetLocalizedString
                                            // instead.
                                            case "account-locked":
                                                {
                                                    errorLogin = true;
                                                    var logMessage =
                                                        "Log-in : following error was returned by the API :" +
                                                        resultLogin.result.error;
                                                    _logger.Info(logMessage);
                                                    
                                                    await _mixPanelAnalyticsApi.PublishiCloudLoginProcessEvent(false, false,
                                                        resultLogin.result.error);

                                                    if (!string.IsNullOrEmpty(resultLogin.result.message))
                                                    {
                                                        MessengerInstance.Send(new OpenPopupMessage(
                                                            OpenPopupMessage.PopupType.GeneralExceptionDialog, GetLocalizedString("UnableToLogInTitle"),
                                                            GetLocalizedString(resultLogin.result.message)));
                                                        return;
                                                    }

                                                    MessengerInstance.Send(new OpenPopupMessage(
                                                          OpenPopupMessage.PopupType.GeneralExceptionDialog, GetLocalizedString("UnableToLogInTitle"),
                                                          GetLocalizedString(logMessage)));

                                                    return;
                                                }
                                            // Both codes share one fixed, localised popup, and the
                                            // API's own message is not shown.
                                            case "no-backup-available":
                                            case "no-backup-available-empty-zone":
                                                {
                                                    {
                                                        errorLogin = true;
                                                        _logger.Info("Log-in : following error was returned by the API :" +
                                                                     resultLogin.result.error);
                                                        await _mixPanelAnalyticsApi.PublishiCloudLoginProcessEvent(false,false,
                                                            resultLogin.result.error);

                                                        MessengerInstance.Send(new OpenPopupMessage(
                                                            OpenPopupMessage.PopupType.GeneralExceptionDialog,
                                                            GetLocalizedString("no-backup-available-empty-zone-Title"),
                                                            GetLocalizedString("no-backup-available-empty-zone-Message")));
                                                        return;
                                                    }
                                                }
                                            // A message that mentions the password-reset site is
                                            // shown raw in a popup; any other case, including a
                                            // null message, sets the inline IsDetailsError flag
                                            // instead.
                                            case "unable-to-login":
                                                {
                                                    errorLogin = true;
                                                    _logger.Info("Log-in : following error was returned by the API :" +
                                                                 resultLogin.result.error);
                                                    await _mixPanelAnalyticsApi.PublishiCloudLoginProcessEvent(false,false,
                                                        resultLogin.result.error);

                                                    if (resultLogin.result.message != null &&
                                                        resultLogin.result.message.Contains("iforgot.apple.com"))
                                                    {
                                                        MessengerInstance.Send(new OpenPopupMessage(
                                                            OpenPopupMessage.PopupType.GeneralExceptionDialog, GetLocalizedString("UnableToLogInTitle"),
                                                            resultLogin.result.message));
                                                    }
                                                    else
                                                    {
                                                        _logger.Info("An incorrect password was entered");
                                                        IsDetailsError = true;
                                                    }

                                                    return;
                                                }
                                            // Unlike the other cases, errorLogin stays false until
                                            // the challenge outcome is known, so a successful
                                            // challenge keeps the session entry and leaves the tab
                                            // items hidden.
                                            case "2fa-required":
                                                {
                                                    _logger.Info("Log-in : following error was returned by the API :" +
                                                                 resultLogin.result.error);

                                                    _logger.Info("Two-factor authentication is required");

                                                    _logger.Info("Challenging Two-factor authentication");

                                                    await
                                                        _mixPanelAnalyticsApi.PublishiCloudLoginProcessEvent(false,
                                                            true, resultLogin.result.error);



                                                    // Requests the second-factor code for the same Apple
                                                    // ID; like login, it reports through Errors.Success
                                                    // first and result.success second.
                                                    var result2FAChallenge =
                                                        await _icloudClient.TryChallenge2FA(AppleId,
                                                            CancellationToken.None);
                                                    if (result2FAChallenge.Errors.Success.HasValue)
                                                    {
                                                        if (result2FAChallenge.Errors.Success.Value)
                                                        {
                                                            if (result2FAChallenge.result.success)
                                                            {
                                                                _logger.Info("Challenging Two-factor authentication succeeded");
                                                                // Hands control to the parent tab's next step;
                                                                // returning here skips the cleanup in the finally
                                                                // block because errorLogin is false.
                                                                ParentTab.StepForward();
                                                                return;
                                                            }
                                                            else
                                                            {
                                                                // The challenge's own error goes to analytics, and
                                                                // its message is shown in a notification box on the
                                                                // UI thread through ShowMessage.
                                                                errorLogin = true;
                                                                _logger.Info("Challenging Two-factor authentication failed");
                                                                await _mixPanelAnalyticsApi
                                                                    .PublishiCloud2FALoginProcessEvent(false,
                                                                        result2FAChallenge.result.error);
                                                                // The challenge response's message is shown as is,
                                                                // without localisation.
                                                                await ShowMessage(result2FAChallenge.result.message, false);

                                                                return;
                                                            }
                                                        }
                                                    }

                                                    // Reached when the challenge call has no Success
                                                    // value or reports false; only logging happens, and
                                                    // Errors is read null-safely.
                                                    errorLogin = true;
                                                    _logger.Info("Challenging Two-factor authentication task processing failed");
                                                    _logger.Info($"Challenging Message : {result2FAChallenge.Errors?.Message}");
                                                    _logger.Info($"Challenging Error : {result2FAChallenge.Errors?.Error}");

                                                    return;
                                                }

                                            // task-failed and default break out of the switch
                                            // instead of returning, and both reach the shared
                                            // return after the if/else without showing any popup.
                                            case "task-failed":
                                                {
                                                    errorLogin = true;
                                                    _logger.Info("Log-in : following error was returned by the API :" +
                                                                 resultLogin.result.error);

                                                    await _mixPanelAnalyticsApi.PublishiCloudLoginProcessEvent(false,false,
                                                        resultLogin.result.error);

                                                    break;
                                                }

                                            default:
                                                {
                                                    errorLogin = true;
                                                    _logger.Info(
                                                        "Log-in error message returned by the API is unknown and has not been processed");

                                                    await _mixPanelAnalyticsApi.PublishiCloudLoginProcessEvent(false,false,"Log -in error message returned by the API is unknown and has not been processed");

                                                    break;
                                                }
                                        }
                                    }
                                    else
                                    {
                                        //Unexpected log-in failed result
                                        _logger.Info("Log-in : No error returned by the API");
                                        // With an empty error code nothing is shown to the user;
                                        // only a log line and an analytics event record the
                                        // failure.
                                        await _mixPanelAnalyticsApi.PublishiCloudLoginProcessEvent(false,false, "Log-in failed but No error returned by the API");

                                    }

                                    // Every outcome of a processed call ends here or earlier, so
                                    // the code after this block only sees calls whose
                                    // Errors.Success was missing or false.
                                    return;
                                }
                            }


                            //If success is false

                            errorLogin = true;

                            // Check if maximum number of retries has been reached
                            if (resultLogin.Errors != null)
                            {
                                // task-not-allowed is the only Errors code handled as the attempt
                                // limit; it gets its own analytics event and popup and leaves
                                // IsServiceDown unset.
                                if (resultLogin?.Errors?.Error == "task-not-allowed")
                                {
                                    _logger.Info("Maximum of 3 log-in attempts has been reached");
                                    await _mixPanelAnalyticsApi.PublishiCloudMaxLoginAttemptsReachedEvent();

                                    MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.GeneralExceptionDialog, GetLocalizedString("RecoverFromIcloudMaxLoginAttemptsReachedTitle"), GetLocalizedString("RecoverFromIcloudMaxLoginAttemptsReached")));
                                }
                                else
                                {
                                    // Any other Errors code is shown as the service being
                                    // unavailable, through the IsServiceDown flag rather than a
                                    // popup.
                                    IsServiceDown = true;
                                    _logger.Info("Log-in : following error was returned by the API :" + resultLogin?.Errors?.Error);
                                    await _mixPanelAnalyticsApi.PublishiCloudLoginProcessEvent(false,false,resultLogin?.Errors?.Error);
                                }

                                return;
                            }

                            IsServiceDown = true;
                            _logger.Info("Login task processing failed");
                            _logger.Info($"Login Message : {resultLogin.Errors?.Message}");
                            _logger.Info($"Login Error : {resultLogin.Errors?.Error}");
                            await _mixPanelAnalyticsApi.PublishiCloudLoginProcessEvent(false,false,resultLogin.result?.error);


                            MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.GeneralExceptionDialog, GetLocalizedString("UnexpectedErrorPopupTitle"), resultLogin.result?.error));
                        }
                        catch (WebException webException)
                        {
                            // Caught before the general handler; it reports a crash event and
                            // opens the global no-internet popup instead of this module's
                            // OpenPopupMessage.
                            _logger.InfoException(webException.Message, webException);
                            await _mixPanelAnalyticsApi.PublishCrashReport(webException.Message, webException.Source, webException.StackTrace, webException.InnerException?.ToString());
                            MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.NoInternetConnection));
                            errorLogin = true;
                        }
                        catch (Exception ex)
                        {
                            // Any other exception, including one thrown by the messenger sends or
                            // analytics calls inside the try, shows its raw Message in the
                            // unexpected-error popup.
                            _logger.InfoException(ex.Message, ex);
                            await _mixPanelAnalyticsApi.PublishCrashReport(ex.Message, ex.Source, ex.StackTrace, ex.InnerException?.ToString());
                            MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.GeneralExceptionDialog, GetLocalizedString("UnexpectedErrorPopupTitle"), ex.Message));
                            errorLogin = true;
                        }
                        finally
                        {
                            // Runs on every exit from the try, including the returns inside the
                            // switch, so the busy flag is cleared after every attempt that got
                            // past the input check.
                            IsLoggingIn = false;

                            if (errorLogin)
                            {
                                // Failed attempts remove the Apple ID from the session list that
                                // the shortcut check reads, and bring back the tab items hidden at
                                // the start.
                                _icloudUserSessionUtils.RemoveUserFromSession(AppleId);
                                MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.TabItems, true));
                            }
                        }
                    },false));
            }
        }

        private ICommand _forgotIdCommand;
        public ICommand ForgotIdCommand
        {
            get
            {
                // Created on first access and cached like the other commands; opening the address
                // is left to whoever receives OpenInternetLinkMessage.
                return _forgotIdCommand ?? (_forgotIdCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                    () => { MessengerInstance.Send(new OpenInternetLinkMessage(ForgotAppleIdLink)); }));
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Shows a notification box owned by the shell view model, which is fetched from the
        /// service locator on each call; strKey is a localisation key unless isTranslated is false,
        /// in which case it is shown as given.
        /// </summary>
        private async Task ShowMessage(string strKey, bool isTranslated = true)
        {
            var shell = CommonServiceLocator.ServiceLocator.Current.GetInstance<ShellViewModel>();

            // Dispatcher.Invoke with an async lambda returns that lambda's Task, so the lambda
            // starts on the UI thread and awaiting the Task waits for the notification box call to
            // finish.
            await System.Windows.Application.Current.Dispatcher.Invoke(async () =>
            {
                if (isTranslated)
                    await _dialogService.ShowNotificationBoxAsync(_logger, shell, GetLocalizedString(strKey));
                else
                    await _dialogService.ShowNotificationBoxAsync(_logger, shell, strKey);
            });
        }

        #endregion
    }
}
