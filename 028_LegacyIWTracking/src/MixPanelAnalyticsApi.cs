/*
 * Sends usage, device, backup, scan, crash and activation events to Mixpanel through one
 * MixpanelTracker. Init must run with a non-empty token before any publish call, because it
 * creates the tracker and stores the product name that most events carry. Each publish method
 * builds one named MixpanelEvent and adds common properties such as platform, build number, OS and
 * architecture, plus its own arguments. It then hands the event to Track. Every publish method
 * wraps this work in a try block, so failures from a missing tracker or activation service become
 * logged warnings, not exceptions for the caller. The one exception is work done on the disconnect
 * event's background thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZALNETRO.Enums;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.Infrastructure.Interfaces;
using ZALNETRO.Utils;
using Legacy.IW.Utils;
using Mixpanel.NET;
using Mixpanel.NET.Events;
using Ninject.Extensions.Logging;

namespace Legacy.IW.Tracking
{
    /// <summary>
    /// Implements IAnalyticsApi by mapping each interface call to one Mixpanel event. There is no
    /// shared mutable state beyond the tracker and product name set in Init.
    /// </summary>
    public class MixPanelAnalyticsApi : IAnalyticsApi
    {
        /// <summary>
        /// Source of license mode and activation code for the events that report them. It stays
        /// null when the one-argument constructor is used.
        /// </summary>
        readonly IActivation _activation;
        readonly ILogger _logger;

        /// <summary>
        /// Created by Init and used by every Track call. It stays null until Init receives a
        /// non-empty token, and then each publish call fails inside its try block and only logs.
        /// </summary>
        MixpanelTracker _api;

        /// <summary>
        /// Sent as Product Name on most events. It stays null unless Init received a non-empty
        /// token.
        /// </summary>
        string _productName;

        public bool BuyNowPressed { get; set; }

        /// <summary>
        /// Leaves _activation null. PublishGUIControlEvent, PublishSoftwareBuildInfoEvent and
        /// PublishMessageEvent read it, so with this constructor they fail in their try blocks and
        /// log a warning instead of sending.
        /// </summary>
        public MixPanelAnalyticsApi(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Supplies the activation service needed by the license-reporting events, so all publish
        /// methods can run with this constructor.
        /// </summary>
        public MixPanelAnalyticsApi(IActivation activation, ILogger logger)
        {
            _activation = activation;
            _logger = logger;
        }

        /// <summary>
        /// Call once before publishing. A null or empty token leaves both the tracker and the
        /// product name unset, so no later event is sent.
        /// </summary>
        public void Init(string mixpanelAnalyticsToken, string productName)
        {
            if (!string.IsNullOrEmpty(mixpanelAnalyticsToken))
            {
                // The tracker gets the token, this class's logger and options with UseGet set.
                _api = new MixpanelTracker(mixpanelAnalyticsToken, _logger, null, new TrackerOptions {UseGet = true});
            }
            // The product name is kept under the same token test, so it is stored only when a
            // tracker was also created.
            if (!string.IsNullOrEmpty(mixpanelAnalyticsToken))
            {
                _productName = productName;
            }
        }
        /// <summary>
        /// Records one UI interaction. pageName, controlName and action are free text from the
        /// caller and are sent unchanged.
        /// </summary>
        public void PublishGUIControlEvent(ApplicationNames applicationName, string pageName, string controlName, string action)
        {
            try
            {
                // Read before any property is added. If _activation is null, this throws and
                // nothing is tracked.
                var licenseData = _activation.LicenseData;

                var trackEvent = new MixpanelEvent("UI Event");

                // Build Number is the running assembly version, the same value most events here
                // send.
                trackEvent.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Application", applicationName.ToString());
                trackEvent.Properties.Add("Page Name", pageName);
                trackEvent.Properties.Add("Control Name", controlName);
                trackEvent.Properties.Add("Action", action);
                trackEvent.Properties.Add("Platform", "Win");
                // Product Type repeats the application enum name already sent under Application.
                trackEvent.Properties.Add("Product Type", applicationName.ToString());
                // Family maps to the literal "Family", and any other mode is sent as its enum
                // name.
                trackEvent.Properties.Add("License Mode", (licenseData.Mode == LicenseMode.Family) ? "Family" : licenseData.Mode.ToString());

                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                // Every catch block here only logs a warning naming the method. The caller never
                // learns whether the event was sent.
                _logger.WarnException("Exception in " + "PublishGUIControlEvent", e);
            }
        }

        /// <summary>
        /// Tracked on the calling thread, so the caller waits for Track, unlike the disconnect
        /// event below.
        /// </summary>
        public void PublishDeviceConnectedEvent(string deviceId, string deviceType)
        {
            try
            {
                var trackEvent = new MixpanelEvent("Device Connected");

                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Device Unique Identifier", deviceId);
                trackEvent.Properties.Add("Device Type", deviceType);
                trackEvent.Properties.Add("Platform", "Win");
                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "PublishDeviceConnectedEvent", e);
            }
        }

        public void PublishDeviceDisconnectedEvent(string deviceId, string deviceType)
        {
            try
            {
                // The event is built and tracked on a BackgroundWorker thread, so this method
                // returns before anything is sent. BackgroundWorker captures exceptions thrown in
                // DoWork for RunWorkerCompleted, which has no handler here. This catch therefore
                // covers only creating and starting the worker.
                var bgWorker = new BackgroundWorker();
                bgWorker.DoWork += ((senderObj, doWorkArg) =>
                                        {
                                            // deviceId and deviceType are captured by the lambda.
                                            // _productName and _api are read when the work runs,
                                            // not when it is queued.
                                            var trackEvent = new MixpanelEvent("Device Disconnected");

                                            trackEvent.Properties.Add("Product Name", _productName);
                                            trackEvent.Properties.Add("Device Unique Identifier", deviceId);
                                            trackEvent.Properties.Add("Device Type", deviceType);
                                            trackEvent.Properties.Add("Platform", "Win");
                                            _api.Track(trackEvent);
                                        });
                bgWorker.RunWorkerAsync();
            }
            catch (Exception exception)
            {
                _logger.WarnException("Exception in " + "PublishDeviceDisconnectedEvent", exception);
            }
        }

        /// <summary>
        /// Collects install, license and environment details in one event. It needs the activation
        /// service for both the mode and the activation code.
        /// </summary>
        public void PublishSoftwareBuildInfoEvent(DateTime? installedDate, string version, string productType, string installedItunesVersion)
        {
            try
            {
                // Uses CheckLicense for the mode, while the GUI and message events read the
                // LicenseData property instead.
                var licenseData = _activation.CheckLicense();
                var activationCode = _activation.GetActivationCodeFromLicenceFile();

                var trackEvent = new MixpanelEvent("Software Build Info");
                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Platform", "Win");
                // A null installedDate is sent as an empty string. Otherwise DateUtils formats the
                // value.
                trackEvent.Properties.Add("Installed Date", (!installedDate.HasValue) ? "" : DateUtils.DateTimeToString(installedDate.Value));
                trackEvent.Properties.Add("License Mode", (licenseData.Mode == LicenseMode.Family) ? "Family" : licenseData.Mode.ToString());
                trackEvent.Properties.Add("Activation Code", activationCode);
                trackEvent.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                trackEvent.Properties.Add("Product Type", productType);

                // Key holds the OS product name and Value the version, matching the two properties
                // that follow.
                var osInfo = SysUtil.GetOSVersionAndCaption();
                trackEvent.Properties.Add("OS product name", osInfo.Key);
                trackEvent.Properties.Add("OS version", osInfo.Value);
                trackEvent.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());

                // This key has no spaces, unlike most names here, and it is sent exactly as
                // written.
                trackEvent.Properties.Add("InstalledItunesVersion", installedItunesVersion);

                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "PublishSoftwareBuildInfoEvent", e);
            }
        }

        /// <summary>
        /// Reports an exception's details. The mode argument does not change any property added
        /// below.
        /// </summary>
        public void PublishCrashReport(string message, string source, string stackTrace, string innerExceptionStackTrace, LicenseMode licenseMode)
        {
            try
            {
                var trackEvent = new MixpanelEvent("Crash Report");

                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Platform", "Win");
                trackEvent.Properties.Add("Build Number", AssemblyInfo.Version.ToString());

                trackEvent.Properties.Add("Message", message);
                trackEvent.Properties.Add("Source", source);
                trackEvent.Properties.Add("StackTrace", stackTrace);
                // The inner stack trace property is added only when there is one, so null or empty
                // leaves the key out rather than sending a blank value.
                if (!string.IsNullOrEmpty(innerExceptionStackTrace))
                    trackEvent.Properties.Add("InnerExceptionStackTrace", innerExceptionStackTrace);

                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "PublishCrashReport", e);
            }

        }


        /// <summary>
        /// Unlike most events, this one carries no Product Name or Build Number. dateStr is sent as
        /// given, with no formatting.
        /// </summary>
        public void PublishUniqueInstall(string dateStr)
        {
            try
            {
                var trackEvent = new MixpanelEvent("UniqueInstall");
                trackEvent.Properties.Add("Platform", "Win");
                trackEvent.Properties.Add("Installation Date", dateStr);

                var osInfo = SysUtil.GetOSVersionAndCaption();
                trackEvent.Properties.Add("OS product name", osInfo.Key);
                trackEvent.Properties.Add("OS version", osInfo.Value);

                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "PublishUniqueInstall", e);
            }

        }

        /// <summary>
        /// All timing and size values arrive as preformatted strings and are sent unchanged, with
        /// no parsing or validation.
        /// </summary>
        public void PublishScanPerformance(string scanType, string scanStartTime, string scanStopTime, string duration, string size)
        {
            try
            {
                var trackEvent = new MixpanelEvent("ScanDuration");
                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Platform", "Win");
                // These three keys end in a space that is part of the sent property name. Trimming
                // it would produce different property names from the ones already being sent.
                trackEvent.Properties.Add("Type ", scanType);
                trackEvent.Properties.Add("Started on ", scanStartTime);
                trackEvent.Properties.Add("Finished on ", scanStopTime);
                trackEvent.Properties.Add("Duration", duration);
                trackEvent.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                trackEvent.Properties.Add("Data Size", size);

                var osInfo = SysUtil.GetOSVersionAndCaption();
                trackEvent.Properties.Add("OS product name", osInfo.Key);
                trackEvent.Properties.Add("OS version", osInfo.Value);

                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "PublishScanPerformance", e);
            }

        }

        /// <summary>
        /// Sends the first launch date as given, alongside build and OS details.
        /// </summary>
        public void PublishFirstRun(string date)
        {
            try
            {
                var trackEvent = new MixpanelEvent("FirstRun");
                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Platform", "Win");
                // This key also ends in a space, which is kept as part of the property name.
                trackEvent.Properties.Add("Date ", date);
                trackEvent.Properties.Add("Build Number", AssemblyInfo.Version.ToString());

                var osInfo = SysUtil.GetOSVersionAndCaption();
                trackEvent.Properties.Add("OS product name", osInfo.Key);
                trackEvent.Properties.Add("OS version", osInfo.Value);

                _api.Track(trackEvent);
            }

            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "PublishFirstRun", e);
            }

        }

        /// <summary>
        /// Reports one device backup. Duration and size are preformatted strings.
        /// </summary>
        public void PublishDeviceBackupStatus(bool hasSucceeded, string duration, string size)
        {
            try
            {
                // The outcome is carried only by the event name. hasSucceeded true gives
                // "DeviceBackup Success", and false gives "DeviceBackup Failed".
                var trackEvent = hasSucceeded ? new MixpanelEvent("DeviceBackup Success") : new MixpanelEvent("DeviceBackup Failed");
                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Platform", "Win");
                trackEvent.Properties.Add("Build Number", AssemblyInfo.Version.ToString());

                var osInfo = SysUtil.GetOSVersionAndCaption();
                trackEvent.Properties.Add("OS product name", osInfo.Key);
                trackEvent.Properties.Add("OS version", osInfo.Value);
                trackEvent.Properties.Add("Duration", duration);
                trackEvent.Properties.Add("Size", size);

                _api.Track(trackEvent);
            }

            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "PublishDeviceBackupStatus", e);
            }
        }

        /// <summary>
        /// Same shape as the device backup event, plus a cancellation flag.
        /// </summary>
        public void PublishIcloudBackupStatus(bool hasSucceeded, bool hasBeenCanceled, string duration, string size)
        {
            try
            {
                // Only hasSucceeded picks the name. A cancelled run with hasSucceeded false is
                // sent as "iCloud Download Failed" with HasBeenCanceled true.
                var trackEvent = hasSucceeded ? new MixpanelEvent("iCloud Download Success") : new MixpanelEvent("iCloud Download Failed");
                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Platform", "Win");
                trackEvent.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                var osInfo = SysUtil.GetOSVersionAndCaption();
                trackEvent.Properties.Add("OS product name", osInfo.Key);
                trackEvent.Properties.Add("OS version", osInfo.Value);
                trackEvent.Properties.Add("Duration", duration);
                // Sent as a bool value rather than a string, unlike the duration and size.
                trackEvent.Properties.Add("HasBeenCanceled", hasBeenCanceled);
                trackEvent.Properties.Add("Size", size);
                _api.Track(trackEvent);
            }

            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "PublishIcloudBackupStatus", e);
            }
        }
        
        /// <summary>
        /// Reports a completed activation from the caller's code and mode, so it does not depend on
        /// the activation service.
        /// </summary>
        public void PublishActivatedEvent(string activationCode, LicenseMode licenseMode, string version)
        {
            try
            {
                var trackEvent = new MixpanelEvent("Activated");

                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Platform", "Win");
                // Uses the licenseMode argument, so this event works with either constructor.
                trackEvent.Properties.Add("License Mode", (licenseMode == LicenseMode.Family) ? "Family" : licenseMode.ToString());
                trackEvent.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                // The activation date is the local clock at the moment of this call, formatted by
                // DateUtils, not a date from the license.
                var now = DateTime.Now;
                trackEvent.Properties.Add("Activated Date", DateUtils.DateTimeToString(now));
                trackEvent.Properties.Add("Activation Code", activationCode);



                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "PublishActivatedEvent", e);
            }

        }

        /// <summary>
        /// Sends an arbitrary message with license context.
        /// </summary>
        public void PublishMessageEvent(string message)
        {
            try
            {
                var licenseData = _activation.LicenseData;

                // The message itself becomes the event name, so each distinct message appears as a
                // separate event rather than a property value.
                var trackEvent = new MixpanelEvent(message);

                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("License Mode", (licenseData.Mode == LicenseMode.Family) ? "Family" : licenseData.Mode.ToString());
                trackEvent.Properties.Add("Version", AssemblyInfo.Version.ToString());

                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "PublishMessageEvent", e);
            }
        }

        /// <summary>
        /// The caller chooses the event name. No platform, build number or OS details are added,
        /// only the product name and the status text.
        /// </summary>
        public void PublishReportBeforeDriverInstallation(string eventName, string message)
        {
            try
            {
                var trackEvent = new MixpanelEvent(eventName);
                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Drivers status", message);
                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "PublishReportBeforeDriverInstallation", e);
            }
        }

        /// <summary>
        /// Forwards caller-supplied recovery details. A null dictionary makes the loop throw, and
        /// the failure is logged with nothing sent.
        /// </summary>
        public void PublishRecoveryInfoEvent(IDictionary<string, string> recoveryItemsInfo)
        {
            try
            {
                var trackEvent = new MixpanelEvent("Recovery Info");

                // Caller entries are added before the fixed properties below. The caller's keys
                // therefore should not reuse names such as Product Name or Platform, or the later
                // Add for that name collides and the event is not sent.
                foreach (var item in recoveryItemsInfo)
                    trackEvent.Properties.Add(item.Key, item.Value);

                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Platform", "Win");
                trackEvent.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                var osInfo = SysUtil.GetOSVersionAndCaption();
                trackEvent.Properties.Add("OS product name", osInfo.Key);
                trackEvent.Properties.Add("OS version", osInfo.Value);
                trackEvent.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());


                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "PublishRecoveryInfoEvent", e);
            }
        }

        /// <summary>
        /// Compares backup counts from two sources and flags a faulted state.
        /// </summary>
        public void PublishBackupsInfoEvent(int nbOfBackupsInList, int nbOfBackupsInFolder, bool isFaulted)
        {
            try
            {
                var trackEvent = new MixpanelEvent("iTunesBackupInformation");

                trackEvent.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Platform", "Win");
                trackEvent.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());

                // The two counts go out as ints, and the keys are sent exactly as written.
                trackEvent.Properties.Add("in ER01 backup list", nbOfBackupsInList);
                trackEvent.Properties.Add("in iTunes folder", nbOfBackupsInFolder);
                trackEvent.Properties.Add("isFaulted", isFaulted);

                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "PublishBackupsInfoEvent", e);
            }
        }

        /// <summary>
        /// Describes the backup chosen for scanning. IsEncrypted goes out as a bool and the rest as
        /// the caller's strings.
        /// </summary>
        public void PublishScanSelectedBackupInfoEvent(bool isEncrypted, string manufacturer, string model, string backupSize, string iOsVersion, string iTunesVersion)
        {
            try
            {
                var trackEvent = new MixpanelEvent("ScanSelectedBackup");

                trackEvent.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Platform", "Win");
                trackEvent.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());

                trackEvent.Properties.Add("IsEncrypted", isEncrypted);
                trackEvent.Properties.Add("Manufacturer", manufacturer);
                trackEvent.Properties.Add("Model", model);
                trackEvent.Properties.Add("iOsVersion", iOsVersion);
                trackEvent.Properties.Add("iTunesVersion", iTunesVersion);
                trackEvent.Properties.Add("backupSize", backupSize);

                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "PublishScanSelectedBackupInfoEvent", e);
            }
        }

        /// <summary>
        /// Records a close-button press for the given application, sending its enum name.
        /// </summary>
        public void PublishCloseEvent(ApplicationNames appName)
        {
            try
            {
                var trackEvent = new MixpanelEvent("Close Button");

                trackEvent.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Platform", "Win");
                trackEvent.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                trackEvent.Properties.Add("Application Name", appName.ToString());

                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "PublishCloseEvent", e);
            }
        }

        /// <summary>
        /// Sends a platform-specific first-run event chosen by the application name.
        /// </summary>
        public void PublishFirstRunPreference(ApplicationNames appName)
        {
            try
            {
                MixpanelEvent trackEvent;
                // Only three application names have a first-run event. For example,
                // SDCARD_RECOVERY gives "FirstRun SdCard", while any other value returns inside
                // the try without tracking or logging.
                switch (appName)
                {
                    case ApplicationNames.IPAD_RECOVERY:
                        trackEvent = new MixpanelEvent("FirstRun iOS");
                        break;
                    case ApplicationNames.WIN_DROID_RECOVERY:
                        trackEvent = new MixpanelEvent("FirstRun Android");
                        break;
                    case ApplicationNames.SDCARD_RECOVERY:
                        trackEvent = new MixpanelEvent("FirstRun SdCard");
                        break;
                    default:
                        return;
                }

                // These properties are added only after a case matched, so an unmatched
                // application never reaches them.
                trackEvent.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Platform", "Win");
                trackEvent.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                trackEvent.Properties.Add("Application Name", appName.ToString());

                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "PublishFirstRunPreference", e);
            }
        }

        /// <summary>
        /// Sends an event named after the method, with only the four common properties: build,
        /// product, platform and architecture.
        /// </summary>
        public void RecoveryWrapperInitiating()
        {
            try
            {
                var trackEvent = new MixpanelEvent("RecoveryWrapperInitiating");

                trackEvent.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Platform", "Win");
                trackEvent.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());

                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "RecoveryWrapperInitiating", e);
            }            
        }

        /// <summary>
        /// Same four common properties as the initiating event, marking the point the wrapper
        /// finished starting.
        /// </summary>
        public void RecoveryWrapperInitiated()
        {
            try
            {
                var trackEvent = new MixpanelEvent("RecoveryWrapperInitiated");

                trackEvent.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Platform", "Win");
                trackEvent.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());

                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "RecoveryWrapperInitiated", e);
            }            
        }

        /// <summary>
        /// Same four common properties, marking a wrapper that could not start. It carries no error
        /// detail.
        /// </summary>
        public void RecoveryWrapperFailedToInit()
        {
            try
            {
                var trackEvent = new MixpanelEvent("RecoveryWrapperFailedToInit");

                trackEvent.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Platform", "Win");
                trackEvent.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());

                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "RecoveryWrapperFailedToInit", e);
            }            
        }

        /// <summary>
        /// Adds the scan type to the four common properties.
        /// </summary>
        public void RecoveryWrapperRunFailed(RecoveryLibWrapper.ScanType scanType)
        {
            try
            {
                var trackEvent = new MixpanelEvent("RecoveryWrapperRunWorkerCompleted");

                trackEvent.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Platform", "Win");
                trackEvent.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                // scanType is added as the enum value itself, not as a string like the other
                // enum-derived properties here.
                trackEvent.Properties.Add("ScanType", scanType);

                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "RecoveryWrapperRunWorkerCompleted", e);
            }            
        }

        /// <summary>
        /// Carries only the four common properties, with no scan type or result detail.
        /// </summary>
        public void RecoveryWrapperRunWorkerCompleted()
        {
            try
            {
                var trackEvent = new MixpanelEvent("RecoveryWrapperRunWorkerCompleted");

                trackEvent.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                trackEvent.Properties.Add("Product Name", _productName);
                trackEvent.Properties.Add("Platform", "Win");
                trackEvent.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());

                _api.Track(trackEvent);
            }
            catch (Exception e)
            {
                _logger.WarnException("Exception in " + "RecoveryWrapperRunWorkerCompleted", e);
            }            
        }
    }
}
