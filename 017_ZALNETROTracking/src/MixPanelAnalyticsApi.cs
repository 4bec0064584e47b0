/*
 * Reports application, installer and recovery events to Mixpanel through one shared
 * MixpanelTracker. Each public method builds a MixpanelEvent with a fixed name (one method takes
 * the name from its caller) and fills its Properties from the caller's arguments. Most methods
 * also add common context such as product name, the "Win" platform, build number, architecture and
 * the OS caption/version pair, then hand the event to Track. Init must run with a non-empty token
 * before events can be sent, because it creates the tracker and stores the product name that the
 * other methods read. The activation-aware constructor checks the license once so later events can
 * carry a license mode. Most methods catch any failure and log it as a warning; the Task they
 * return is either already completed, with the work done on the caller's thread, or a Task.Run
 * pool task.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALNETRO.Enums;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.Infrastructure.Interfaces;
using ZALNETRO.Utils;
using Ninject.Extensions.Logging;
using Task = System.Threading.Tasks.Task;
using ZALNETRO.Enums.RecoveryLibWrapper;
using Mixpanel.NET.Events;
using System.ComponentModel;

namespace ZALNETRO.Tracking
{
    /// <summary>
    /// Holds a single tracker and product name that every publish method shares. Both fields are
    /// written by Init and then read from the caller's thread, from Task.Run pool threads and from
    /// a BackgroundWorker thread. Construction does not make the object ready to send; Init has to
    /// be called afterwards.
    /// </summary>
    public class MixPanelAnalyticsApi : IMixPanelAnalyticsApi
    {
        /// <summary>
        /// Stays null until Init receives a non-empty token. In most methods a publish before that
        /// reaches Track on null, throws NullReferenceException and ends in the method's own catch
        /// as a logged warning, so that event is lost rather than queued for later.
        /// </summary>
        private MixpanelTracker _api = null;
        /// <summary>
        /// Null when the logger-only constructor is used. Every license lookup goes through ?., so
        /// events then carry no License Mode property instead of failing.
        /// </summary>
        private readonly IActivation _activation;
        /// <summary>
        /// Sent as "Product Name" on most events. It is null until Init runs with a non-empty
        /// token, and a later Init with an empty token leaves the earlier value unchanged.
        /// </summary>
        private string _productName;
        /// <summary>
        /// Receives every warning written by the catch blocks; none of the publish methods passes
        /// failures back to its caller through an exception.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Builds an instance with no activation source, so no event can ever include a License
        /// Mode property.
        /// </summary>
        public MixPanelAnalyticsApi(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Runs the license check once at construction so LicenseData is filled in before
        /// PublishGUIControlEvent reads it. A WebException from the check does not fail
        /// construction; it is turned into an Unactivated license instead. Any other exception type
        /// thrown by CheckLicense still propagates out of this constructor.
        /// </summary>
        public MixPanelAnalyticsApi(IActivation activation, ILogger logger)
        {
            _activation = activation;
            _logger = logger;

            try
            {
                _activation?.CheckLicense();
            }
            catch (System.Net.WebException)
            {
                // Sets the stored license to Unactivated, so that after a network failure during
                // the check PublishGUIControlEvent reports "Unactivated" rather than leaving the
                // property out.
                if (_activation != null) _activation.LicenseData = new LicenseData(LicenseMode.Unactivated);
            }
        }

        /// <summary>
        /// Creates a new tracker on every call with a non-empty token, replacing any earlier one.
        /// With a null or empty token neither field changes, so the object keeps whatever tracker
        /// and product name it had before, which on a first call means none. Calling Init while
        /// pool-thread publishes are still running switches the tracker they see on their next
        /// field read.
        /// </summary>
        public void Init(string mixpanelAnalyticsToken, string productName, string uid)
        {
            if (!string.IsNullOrEmpty(mixpanelAnalyticsToken))
            {
                // The tracker is built on the calling thread and then shared by all publish
                // methods, including the ones that run on pool threads or on the BackgroundWorker.
                _api = new MixpanelTracker(mixpanelAnalyticsToken, uid, _logger,null ,new TrackerOptions { UseGet = true });
            }

            // Uses the same token test as the block above, so the product name is stored only when
            // a tracker was created and the two fields always change together.
            if (!string.IsNullOrEmpty(mixpanelAnalyticsToken))
            {
                _productName = productName;
            }
        }

        /// <summary>
        /// Reads LicenseData on the caller's thread before queuing any work, so the license mode
        /// sent is the one current at call time, even if the license changes before the pool thread
        /// runs. The event is built and tracked inside Task.Run, and the inner catch keeps failures
        /// inside the task. As a result the returned task completes normally even when sending
        /// fails.
        /// </summary>
        public Task PublishGUIControlEvent(ApplicationNames applicationName, string pageName, string controlName, string action)
        {
            var license = _activation?.LicenseData;
            // Everything in this lambda runs on a thread-pool thread after the method has
            // returned. The arguments are captured by the lambda, and the fields are read at the
            // time it runs.
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("UI Event");
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Application", applicationName.ToString());
                    evt.Properties.Add("Page Name", pageName);
                    evt.Properties.Add("Control Name", controlName);
                    evt.Properties.Add("Action", action);
                    evt.Properties.Add("Platform", "Win");
                    // "Product Type" carries the same ApplicationNames enum name as "Application"
                    // above, not the value of _productName.
                    evt.Properties.Add("Product Type", applicationName.ToString());

                    // HasValue is false when no activation was injected or when LicenseData holds
                    // no value, and the property is then left out. Family maps to the literal
                    // "Family" and every other mode to its enum name; for example Unactivated
                    // gives "Unactivated".
                    if (license.HasValue) evt.Properties.Add("License Mode", license.Value.Mode == LicenseMode.Family ? "Family" : license.Value.Mode.ToString());
                    // Track is reached only if every Add above succeeded. Any exception thrown
                    // while building the event skips sending and goes straight to the warning.
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishGUIControlEvent)}", e);
                }
            });
        }

        /// <summary>
        /// Builds and tracks the event synchronously on the caller's thread, then returns an
        /// already completed Task. Awaiting that task does not wait for anything, because Track has
        /// already run, or failed and been logged, before the method returns.
        /// </summary>
        public Task PublishDeviceConnectedEvent(string deviceType, bool isTrusted)
        {
            try
            {
                var evt = new MixpanelEvent("Device Connected");
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Device Type", deviceType);
                evt.Properties.Add("Platform", "Win");
                // IsTrusted is added as a bool value, whereas PublishTrustEvent sends
                // "True"/"False" strings, so the two events report trust with different value
                // types.
                evt.Properties.Add("IsTrusted", isTrusted);

                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishDeviceConnectedEvent)}", e);
            }
            // The 0 cannot be observed through the non-generic Task return type; the value only
            // produces a task that has already completed.
            return Task.FromResult(0);
        }

        /// <summary>
        /// Sends the event on a BackgroundWorker rather than through Task.Run. The method returns a
        /// completed Task right after RunWorkerAsync, so a caller awaiting it does not wait for the
        /// send. The try here covers only creating and starting the worker; DoWork runs later on
        /// another thread, outside that try.
        /// </summary>
        public Task PublishDeviceDisconnectedEvent(string deviceId, string deviceType)
        {
            try
            {
                var worker = new BackgroundWorker();
                // The handler captures deviceId and deviceType when it is created, but reads _api
                // and _productName only when it actually runs on the worker thread.
                worker.DoWork += (x, e) =>
                {
                    var evt = new MixpanelEvent("Device Disconnected");
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Device Unique Identifier", deviceId);
                    evt.Properties.Add("Device Type", deviceType);
                    evt.Properties.Add("Platform", "Win");
                    _api.Track(evt);
                };
                worker.RunWorkerAsync();
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishDeviceDisconnectedEvent)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Runs synchronously on the caller's thread. Message, Source and StackTrace are added even
        /// when null; only the inner-exception stack trace is conditional.
        /// </summary>
        public Task PublishCrashReport(string message, string source, string stackTrace, string innerExceptionStackTrace)
        {
            try
            {
                var evt = new MixpanelEvent("Crash Report");
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                evt.Properties.Add("Message", message);
                evt.Properties.Add("Source", source);
                evt.Properties.Add("StackTrace", stackTrace);
                // A null or empty inner stack trace leaves the key out entirely rather than
                // sending an empty value.
                if (!string.IsNullOrEmpty(innerExceptionStackTrace))
                    evt.Properties.Add("InnerExceptionStackTrace", innerExceptionStackTrace);

                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishCrashReport)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Start time, stop time, duration and size all arrive already formatted as strings and are
        /// sent as given; nothing here parses or checks them.
        /// </summary>
        public Task PublishScanPerformance(string scanType, string scanStartTime, string scanStopTime, string duration, string size)
        {
            try
            {
                var evt = new MixpanelEvent("ScanDuration");
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                // These three keys end with a space ("Type ", "Started on ", "Finished on ") and
                // are sent exactly as written. The same spaced start and finish keys appear in
                // PublishRecoverRestrictionCodeProcessFinished, so editing them here changes the
                // property names that analytics receives.
                evt.Properties.Add("Type ", scanType);
                evt.Properties.Add("Started on ", scanStartTime);
                evt.Properties.Add("Finished on ", scanStopTime);
                evt.Properties.Add("Duration", duration);
                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                evt.Properties.Add("Data Size", size);

                // GetOSVersionAndCaption returns a pair whose Key is sent as the OS product name
                // and whose Value is sent as the OS version. It is called afresh for every event,
                // and if it fails the whole event is dropped through the catch.
                var osVers = SysUtil.GetOSVersionAndCaption();
                evt.Properties.Add("OS product name", osVers.Key);
                evt.Properties.Add("OS version", osVers.Value);

                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishScanPerformance)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Sends a one-time description of the machine at first launch. The date arrives as a
        /// string and is sent under the key "Date ", which includes a trailing space.
        /// </summary>
        public Task PublishFirstRun(string date, string cultureName, bool wasITunesInstalled, bool wasDeviceConnected, int numberOfDevicesConnected, string dotNetVersions, string highestDotNetVersion, string availableDisksAndFreeSpace)
        {
            try
            {
                var evt = new MixpanelEvent("FirstRun");
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Date ", date);
                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                var osVers = SysUtil.GetOSVersionAndCaption();
                evt.Properties.Add("OS product name", osVers.Key);
                evt.Properties.Add("OS version", osVers.Value);
                evt.Properties.Add("Current culture", cultureName);
                // The two flags are turned into "YES"/"NO" strings, while the device count stays
                // an int, so the two kinds of value reach Mixpanel with different types.
                evt.Properties.Add("iTunesInstalled", wasITunesInstalled ? "YES" : "NO");
                evt.Properties.Add("WasDeviceConnected", wasDeviceConnected ? "YES" : "NO");
                evt.Properties.Add("NumberOfDevicesConnected", numberOfDevicesConnected);


                // Each of these three optional strings is skipped only when it is null; an empty
                // string is still sent. All keys are sent exactly as written.
                if (dotNetVersions != null) evt.Properties.Add("DotNetVersionsInstalled", dotNetVersions);
                if (highestDotNetVersion != null) evt.Properties.Add("HightestDotNetVersionsInstalled", highestDotNetVersion);
                if (availableDisksAndFreeSpace != null) evt.Properties.Add("AvailableDisksAndFreeSpace", availableDisksAndFreeSpace);

                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishFirstRun)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// The event name itself records the outcome: hasSucceeded true produces "DeviceBackup
        /// Success" and false produces "DeviceBackup Failed". The count of files is added as a
        /// long.
        /// </summary>
        public Task PublishDeviceBackupStatus(bool hasSucceeded, string duration, string size, long filesDLFromBackupCount, string reason = null)
        {
            try
            {
                var eventName = hasSucceeded ? "DeviceBackup Success" : "DeviceBackup Failed";
                var evt = new MixpanelEvent(eventName);
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                var osVers = SysUtil.GetOSVersionAndCaption();
                evt.Properties.Add("OS product name", osVers.Key);
                evt.Properties.Add("OS version", osVers.Value);
                evt.Properties.Add("Duration", duration);
                evt.Properties.Add("Size", size);
                evt.Properties.Add("FilesDLFromBackupCount", filesDLFromBackupCount);
                // Reason is attached only on failure, and then even when it is null, which is its
                // default. On success the reason argument is not read.
                if (!hasSucceeded)
                    evt.Properties.Add("Reason", reason);
                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishDeviceBackupStatus)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// The outcome picks the event name as in PublishDeviceBackupStatus. Cancellation is a
        /// separate bool property, so a canceled download reported with hasSucceeded false arrives
        /// as "iCloud Download Failed" with HasBeenCanceled true.
        /// </summary>
        public Task PublishIcloudBackupStatus(bool hasSucceeded, bool hasBeenCanceled, string duration, string size)
        {
            try
            {
                var eventName = hasSucceeded ? "iCloud Download Success" : "iCloud Download Failed";
                var evt = new MixpanelEvent(eventName);
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                var osVers = SysUtil.GetOSVersionAndCaption();
                evt.Properties.Add("OS product name", osVers.Key);
                evt.Properties.Add("OS version", osVers.Value);
                evt.Properties.Add("Duration", duration);
                evt.Properties.Add("HasBeenCanceled", hasBeenCanceled);
                evt.Properties.Add("Size", size);
                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishIcloudBackupStatus)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// isFirstActivation chooses between the two event names. The activation date is not taken
        /// from the caller: it is stamped here from the local clock at call time and formatted by
        /// DateUtils.DateTimeToString.
        /// </summary>
        public Task PublishActivatedEvent(bool isFirstActivation, LicenseMode licenseMode, string activationCode)
        {
            try
            {
                var eventName = isFirstActivation ? "FirstActivated" : "Activated";
                var evt = new MixpanelEvent(eventName);
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                // Uses the same mapping as PublishGUIControlEvent, but takes the mode from the
                // argument instead of from the stored license.
                evt.Properties.Add("License Mode", licenseMode == LicenseMode.Family ? "Family" : licenseMode.ToString());
                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                var date = DateTime.Now;
                evt.Properties.Add("Activated Date", DateUtils.DateTimeToString(date));
                evt.Properties.Add("Activation Code", activationCode);

                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishActivatedEvent)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// The caller supplies the event name, so this one method can feed several differently
        /// named Mixpanel events. Only the product name and the message are attached; there is no
        /// platform or build number.
        /// </summary>
        public Task PublishReportBeforeDriverInstallation(string eventName, string message)
        {
            try
            {
                var evt = new MixpanelEvent(eventName);
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Drivers status", message);

                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishReportBeforeDriverInstallation)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Copies every caller pair into the event first and then adds the fixed context keys. If
        /// Properties rejects duplicate keys, a caller key equal to one of those fixed names, such
        /// as "Platform", makes the later Add throw, and the whole event is dropped with a warning.
        /// A null dictionary also ends in the catch, when the foreach tries to read it.
        /// </summary>
        public Task PublishRecoveryInfoEvent(IDictionary<string, string> recoveryItemsInfo)
        {
            try
            {
                var evt = new MixpanelEvent("Recovery Info");

                foreach (var recoveryInfo in recoveryItemsInfo)
                    evt.Properties.Add(recoveryInfo.Key, recoveryInfo.Value);

                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                var osVers = SysUtil.GetOSVersionAndCaption();
                evt.Properties.Add("OS product name", osVers.Key);
                
                evt.Properties.Add("OS version", osVers.Value);
                // ProgramBits is sent in its string form and is read again for each event.
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishRecoveryInfoEvent)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Same layout as PublishRecoveryInfoEvent, sent under "Retrieval Info". The same rules on
        /// key collisions and a null dictionary apply here.
        /// </summary>
        public Task PublishRetrievalInfoEvent(IDictionary<string, string> retrievalItemsInfo)
        {
            try
            {
                var evt = new MixpanelEvent("Retrieval Info");

                foreach (var recoveryInfo in retrievalItemsInfo)
                    evt.Properties.Add(recoveryInfo.Key, recoveryInfo.Value);

                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                var osVers = SysUtil.GetOSVersionAndCaption();
                evt.Properties.Add("OS product name", osVers.Key);
                evt.Properties.Add("OS version", osVers.Value);
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishRetrievalInfoEvent)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Built inside Task.Run with the catch inside the lambda, so the returned task never
        /// faults, even if tracking fails.
        /// </summary>
        public Task PublishEraserFindMyPhoneActivated()
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("FindMyPhoneActivated");
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishEraserFindMyPhoneActivated)}", e);
                }
            });
        }

        /// <summary>
        /// The restore code is added as an int, and the message as given, including null.
        /// </summary>
        public Task PublishUnexpectedRestoreException(string message, int restoreCodeExceptionNumber)
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("UnexpectedRestoreException");
                    evt.Properties.Add("Message", message);
                    evt.Properties.Add("Restore code number", restoreCodeExceptionNumber);
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishUnexpectedRestoreException)}", e);
                }
            });
        }

        /// <summary>
        /// Like PublishUnexpectedRestoreException but without a numeric code; only the message and
        /// the common context are sent.
        /// </summary>
        public Task PublishStorageFullWhenRestoreException(string message)
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("StorageFullWhenRestoreException");
                    evt.Properties.Add("Message", message);
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishStorageFullWhenRestoreException)}", e);
                }
            });
        }

        /// <summary>
        /// A null dictionary makes the pool task return before the try, so nothing is sent or
        /// logged, and the task still completes normally. A non-null dictionary is handled as in
        /// PublishRecoveryInfoEvent, with the same key-collision rule but without the Architecture
        /// key.
        /// </summary>
        public Task PublishEraserProcessCompleted(Dictionary<string, string> lstDeletedInfos)
        {
            return Task.Run(() =>
            {
                if (lstDeletedInfos == null)
                    return;

                try
                {
                    var evt = new MixpanelEvent("EraserProcessCompleted");

                    foreach (var recoveryInfo in lstDeletedInfos)
                        evt.Properties.Add(recoveryInfo.Key, recoveryInfo.Value);

                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    var osVers = SysUtil.GetOSVersionAndCaption();
                    evt.Properties.Add("OS product name", osVers.Key);
                    evt.Properties.Add("OS version", osVers.Value);
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishEraserProcessCompleted)}", e);
                }
            });
        }

        /// <summary>
        /// Carries no details about the failure itself, only the common context and the OS pair.
        /// </summary>
        public Task PublishEraserProcessFailed()
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("EraserProcessFailed");
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    var osVers = SysUtil.GetOSVersionAndCaption();
                    evt.Properties.Add("OS product name", osVers.Key);
                    evt.Properties.Add("OS version", osVers.Value);
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishEraserProcessFailed)}", e);
                }
            });
        }

        /// <summary>
        /// Pairs with PublishEraserProcessFailed and PublishEraserProcessCompleted; all three carry
        /// the same context and OS pair, and only the completed event adds caller data.
        /// </summary>
        public Task PublishStartEraseProcess()
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("EraserProcessStarted");
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    var osVers = SysUtil.GetOSVersionAndCaption();
                    evt.Properties.Add("OS product name", osVers.Key);
                    evt.Properties.Add("OS version", osVers.Value);
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishStartEraseProcess)}", e);
                }
            });
        }

        /// <summary>
        /// Sends the two backup counts side by side as ints and the fault flag as a bool,
        /// synchronously on the caller's thread.
        /// </summary>
        public Task PublishBackupsInfoEvent(int nbOfBackupsInList, int nbOfBackupsInFolder, bool isFaulted)
        {
            try
            {
                var evt = new MixpanelEvent("iTunesBackupInformation");

                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());

                // The key text, including "ER01", is sent exactly as written and has to stay
                // unchanged for reports that group by it.
                evt.Properties.Add("in ER01 backup list", nbOfBackupsInList);
                evt.Properties.Add("in iTunes folder", nbOfBackupsInFolder);
                evt.Properties.Add("isFaulted", isFaulted);
                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishBackupsInfoEvent)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// All device details are caller strings passed through unchanged; backupSize is an already
        /// formatted string rather than a number, and only IsEncrypted is sent as a bool.
        /// </summary>
        public Task PublishScanSelectedBackupInfoEvent(bool isEncrypted, string manufacturer, string model, string backupSize, string iOsVersion, string iTunesVersion)
        {
            try
            {
                var evt = new MixpanelEvent("ScanSelectedBackup");

                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());

                evt.Properties.Add("IsEncrypted", isEncrypted);
                evt.Properties.Add("Manufacturer", manufacturer);
                evt.Properties.Add("Model", model);
                evt.Properties.Add("iOsVersion", iOsVersion);
                evt.Properties.Add("iTunesVersion", iTunesVersion);
                evt.Properties.Add("backupSize", backupSize);

                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishScanSelectedBackupInfoEvent)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Sends the application enum name under "Application Name", while PublishGUIControlEvent
        /// uses the key "Application" for the same kind of value.
        /// </summary>
        public Task PublishCloseEvent(ApplicationNames appName)
        {
            try
            {
                var evt = new MixpanelEvent("Close Button");

                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                evt.Properties.Add("Application Name", appName.ToString());

                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishCloseEvent)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Carries only the common context; no error detail is attached to this event.
        /// </summary>
        public Task RecoveryWrapperFailedToInit()
        {
            try
            {
                var evt = new MixpanelEvent("RecoveryWrapperFailedToInit");
                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());

                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(RecoveryWrapperFailedToInit)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Runs synchronously. The three methods that follow send the same property set under their
        /// own event names but build it inside Task.Run, so only this one holds up its caller while
        /// Track runs.
        /// </summary>
        public Task RecoveryWrapperRunFailed(ScanType scanType, string modelName, string osVersion, string exceptionMessage)
        {
            try
            {
                var evt = new MixpanelEvent("RecoveryWrapperRunFailed");
                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                // ScanType is sent as its enum name; model, OS version and exception text are sent
                // as given, including null.
                evt.Properties.Add("ScanType", scanType.ToString());
                evt.Properties.Add("Model", modelName);
                evt.Properties.Add("OsVersion", osVersion);
                evt.Properties.Add("Exception", exceptionMessage);

                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(RecoveryWrapperRunFailed)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Same properties as RecoveryWrapperRunFailed. Because the event is built inside Task.Run,
        /// the caller gets a pending task, and the arguments are captured by the lambda at call
        /// time.
        /// </summary>
        public Task RecoveryParsingDataFailed(ScanType scanType, string modelName, string osVersion, string exceptionMessage)
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("RecoveryParsingDataFailed");
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    evt.Properties.Add("ScanType", scanType.ToString());
                    evt.Properties.Add("Model", modelName);
                    evt.Properties.Add("OsVersion", osVersion);
                    evt.Properties.Add("Exception", exceptionMessage);

                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(RecoveryParsingDataFailed)}", e);
                }
            });
        }

        /// <summary>
        /// Same pattern and property set as RecoveryParsingDataFailed, under its own event name.
        /// </summary>
        public Task RecoveryWrapperGetQueryFailed(ScanType scanType, string modelName, string osVersion, string exceptionMessage)
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("RecoveryWrapperGetQueryFailed");
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    evt.Properties.Add("ScanType", scanType.ToString());
                    evt.Properties.Add("Model", modelName);
                    evt.Properties.Add("OsVersion", osVersion);
                    evt.Properties.Add("Exception", exceptionMessage);

                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(RecoveryWrapperGetQueryFailed)}", e);
                }
            });
        }

        /// <summary>
        /// Same pattern and property set as RecoveryParsingDataFailed, under its own event name.
        /// </summary>
        public Task RecoveryWrapperGetDataFailed(ScanType scanType, string modelName, string osVersion, string exceptionMessage)
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("RecoveryWrapperGetDataFailed");
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    evt.Properties.Add("ScanType", scanType.ToString());
                    evt.Properties.Add("Model", modelName);
                    evt.Properties.Add("OsVersion", osVersion);
                    evt.Properties.Add("Exception", exceptionMessage);


                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(RecoveryWrapperGetDataFailed)}", e);
                }
            });
        }

        /// <summary>
        /// Runs synchronously and sends only the common context.
        /// </summary>
        public Task RecoveryWrapperRunWorkerCompleted()
        {
            try
            {
                var evt = new MixpanelEvent("RecoveryWrapperRunWorkerCompleted");
                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());

                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(RecoveryWrapperRunWorkerCompleted)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Unlike PublishGUIControlEvent, which reads the cached LicenseData, this calls
        /// CheckLicense on the caller's thread each time. Because that call sits inside the try, a
        /// failure there, including a WebException, drops the whole language event with a warning
        /// instead of falling back to Unactivated.
        /// </summary>
        public Task PublishLanguageChangeEvent(string cultureName, string oldLanguage, string newLanguage)
        {
            try
            {
                var license = _activation?.CheckLicense();
                var evt = new MixpanelEvent("LanguageChanged");
                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                // License mode is added only when CheckLicense returned a value; with no
                // activation the ?. yields null and the key is skipped.
                if (license.HasValue)
                    evt.Properties.Add("License Mode", license.Value.Mode == LicenseMode.Family ? "Family" : license.Value.Mode.ToString());

                // The key includes a trailing colon and is sent exactly as written.
                evt.Properties.Add("Current culture:", cultureName);
                evt.Properties.Add("Old language", oldLanguage);
                evt.Properties.Add("New language", newLanguage);

                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishLanguageChangeEvent)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Pairs with PublishDiscountPageDisplayedEvent: that method sends "ExitIntent" when the
        /// page is shown, and this one sends "ExitIntenAction" with the user's answer as "YES" or
        /// "NO". Both event names are sent exactly as written.
        /// </summary>
        public Task PublishDiscountStatusEvent(bool tookAdvantageOfDiscount, int iteration)
        {
            try
            {
                var evt = new MixpanelEvent("ExitIntenAction");

                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                evt.Properties.Add("Exit UI action", tookAdvantageOfDiscount ? "YES" : "NO");

                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishDiscountStatusEvent)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Carries only the common context; the event name alone marks that the page was shown.
        /// </summary>
        public Task PublishDiscountPageDisplayedEvent()
        {
            try
            {
                var evt = new MixpanelEvent("ExitIntent");

                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishDiscountPageDisplayedEvent)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Carries only the common context under the event name written here.
        /// </summary>
        public Task PublishUserScanDeletedDataFoundFromPopup()
        {
            try
            {
                var evt = new MixpanelEvent("DeletedDataFoundPopup-View");

                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishUserScanDeletedDataFoundFromPopup)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Carries the library and device details plus platform and architecture. No product name
        /// or build number is attached to this event.
        /// </summary>
        public Task PublishLibraryFailedToRecover(string libraryVersion, string model, string modelVersion, string failedItem)
        {
            try
            {
                var evt = new MixpanelEvent("LibraryFailedDueToException");
                evt.Properties.Add("Library version", libraryVersion);
                evt.Properties.Add("Device model", model);
                evt.Properties.Add("Device model version", modelVersion);
                evt.Properties.Add("Item failed", failedItem);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());

                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishLibraryFailedToRecover)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// The installer file type goes as its enum name, the outcome as a raw bool, and reason as
        /// given, which may be null.
        /// </summary>
        public Task PublishiTunesDownloadProcess(ITunesInstallationFileType iTunesInstallationFileType, bool hasDownloadFinished, string reason)
        {
            try
            {
                var evt = new MixpanelEvent("iTunesDownloadProcess");

                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                evt.Properties.Add("iTunesInstallationFileType", iTunesInstallationFileType.ToString());
                evt.Properties.Add("hasDownloadFinished", hasDownloadFinished);
                evt.Properties.Add("reason", reason);
                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishiTunesDownloadProcess)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Same shape as PublishiTunesDownloadProcess, with the outcome under
        /// "hasInstallationBeenASuccess".
        /// </summary>
        public Task PublishiTunesInstallationProcess(ITunesInstallationFileType iTunesInstallationFileType, bool hasInstallationBeenASuccess, string reason)
        {
            try
            {
                var evt = new MixpanelEvent("iTunesInstallationProcess");

                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                evt.Properties.Add("iTunesInstallationFileType", iTunesInstallationFileType.ToString());
                evt.Properties.Add("hasInstallationBeenASuccess", hasInstallationBeenASuccess);
                evt.Properties.Add("reason", reason);
                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishiTunesInstallationProcess)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Runs synchronously and sends only the common context.
        /// </summary>
        public Task PublishPublishDeviceDisconnectedDuringBackupEvent()
        {
            try
            {
                var evt = new MixpanelEvent("DeviceDisconnectedDuringBackup");

                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishPublishDeviceDisconnectedDuringBackupEvent)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Both flags are sent as "True"/"False" strings through ToString, not as bool values. The
        /// API error text is passed through as given, null included.
        /// </summary>
        public Task PublishiCloudLoginProcessEvent(bool hasSucceeded, bool is2FaEnabled, string APiError)
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("iCloudLoginProcess");

                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    evt.Properties.Add("Success", hasSucceeded.ToString());
                    evt.Properties.Add("2FA Enabled", is2FaEnabled.ToString());
                    evt.Properties.Add("API Error", APiError);
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishiCloudLoginProcessEvent)}", e);
                }
            });
        }

        /// <summary>
        /// Same string form for Success as the login event, without the 2FA flag.
        /// </summary>
        public Task PublishiCloud2FALoginProcessEvent(bool hasSucceeded, string APiError)
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("iCloudLogin2FAProcess");

                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    evt.Properties.Add("Success", hasSucceeded.ToString());
                    evt.Properties.Add("API Error", APiError);
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishiCloud2FALoginProcessEvent)}", e);
                }
            });
        }

        /// <summary>
        /// Carries only the common context; it is built inside Task.Run like the other iCloud
        /// events.
        /// </summary>
        public Task PublishiCloudMaxLoginAttemptsReachedEvent()
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("iCloudMaxLoginAttemptsReached");

                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishiCloudMaxLoginAttemptsReachedEvent)}", e);
                }
            });
        }

        /// <summary>
        /// The snapshot count is added as an int, while Success is a "True"/"False" string.
        /// </summary>
        public Task PublishiCloudbackupEvent(bool hasSucceeded, string APiError, int numberOfSnapshotsRetrieved)
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("iCloudSnapshotsRetrieval");

                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    evt.Properties.Add("Success", hasSucceeded.ToString());
                    evt.Properties.Add("API Error", APiError);
                    evt.Properties.Add("Snapshots Retrieved", numberOfSnapshotsRetrieved);
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishiCloudbackupEvent)}", e);
                }
            });
        }

        /// <summary>
        /// Same properties as PublishiCloud2FALoginProcessEvent, under the snapshot-download event
        /// name.
        /// </summary>
        public Task PublishiCloudbackupDownloadEvent(bool hasSucceeded, string APiError)
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("iCloudSnapshotsDownload");

                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    evt.Properties.Add("Success", hasSucceeded.ToString());
                    evt.Properties.Add("API Error", APiError);
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishiCloudbackupEvent)}", e);
                }
            });
        }

        /// <summary>
        /// Reason is added only when the device is not trusted and the text is non-empty, so a
        /// trusted result never carries a reason. No product name or platform is attached to this
        /// event.
        /// </summary>
        public Task PublishTrustEvent(bool isDeviceTrusted, string reason = null)
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("TrustDeviceEvent");
                    evt.Properties.Add("IsDeviceTrusted", isDeviceTrusted.ToString());
                    if (!isDeviceTrusted && !string.IsNullOrEmpty(reason))
                        evt.Properties.Add("Reason", reason);
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    var osVers = SysUtil.GetOSVersionAndCaption();
                    evt.Properties.Add("OS product name", osVers.Key);
                    evt.Properties.Add("OS version", osVers.Value);
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishTrustEvent)}", e);
                }
            });
        }

        /// <summary>
        /// This and the following "ER01_" methods report installer steps. Each one runs in Task.Run
        /// with its own catch, so an installer that awaits them never sees a tracking failure. The
        /// two flags are sent as "True"/"False" strings.
        /// </summary>
        public Task PublishInstallInitializedEvent(bool isUpdate, bool isFirstRun)
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("ER01_InitializeSetup");

                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    evt.Properties.Add("IsInstallationAnUpdate", isUpdate.ToString());
                    evt.Properties.Add("IsFirstRun", isFirstRun.ToString());
                    var osVers = SysUtil.GetOSVersionAndCaption();
                    evt.Properties.Add("OS product name", osVers.Key);
                    evt.Properties.Add("OS version", osVers.Value);
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishInstallInitializedEvent)}", e);
                }
            });
        }

        /// <summary>
        /// Carries only the common context under the uninstall event name.
        /// </summary>
        public Task PublishUninstallInitializedEvent()
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("ER01_InitializeUninstallSetup");

                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishInstallInitializedEvent)}", e);
                }
            });
        }

        /// <summary>
        /// Carries only the common context; the start, finish and launch events share the same
        /// property set and differ only in name.
        /// </summary>
        public Task PublishInstallStartedEvent()
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("ER01_InstallationStarted");

                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishInstallStartedEvent)}", e);
                }
            });
        }

        /// <summary>
        /// Same property set as PublishInstallStartedEvent under the finished event name.
        /// </summary>
        public Task PublishInstallFinishedEvent()
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("ER01_InstallationFinished");

                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishInstallFinishedEvent)}", e);
                }
            });
        }

        /// <summary>
        /// Same property set as PublishInstallStartedEvent under the launch event name.
        /// </summary>
        public Task PublishInstallLaunchSoftwareEvent()
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("ER01_LaunchSoftware");

                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishInstallLaunchSoftwareEvent)}", e);
                }
            });
        }

        /// <summary>
        /// ExitCode goes as the raw int and Success as a "True"/"False" string. Only architecture
        /// and the OS pair are added as context; there is no product name, platform or build
        /// number.
        /// </summary>
        public Task PublishInstalliTunesDependencyEvent(bool success, int exitCode, string depName)
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("ER01_InstallationiTunesDependencies");
                    evt.Properties.Add("Success", success.ToString());
                    evt.Properties.Add("ExitCode", exitCode);
                    evt.Properties.Add("iTunesDepName", depName);
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    var osVers = SysUtil.GetOSVersionAndCaption();
                    evt.Properties.Add("OS product name", osVers.Key);
                    evt.Properties.Add("OS version", osVers.Value);
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishInstalliTunesDependencyEvent)}", e);
                }
            });
        }

        /// <summary>
        /// Reason defaults to null and is added even then, so a successful start still carries a
        /// Reason key with a null value.
        /// </summary>
        public Task PublishInstallDownloadStartedEvent(bool success, string reason = null)
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("ER01_InstallationDownloadStarted");
                    evt.Properties.Add("Success", success.ToString());
                    evt.Properties.Add("Reason", reason);
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishInstallDownloadStartedEvent)}", e);
                }
            });
        }

        /// <summary>
        /// Duration arrives as an already formatted string and is sent unchanged alongside the
        /// success flag.
        /// </summary>
        public Task PublishInstallDownloadFinishedEvent(bool success, string duration)
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("ER01_InstallationDownloadFinished");
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    evt.Properties.Add("Duration", duration);
                    evt.Properties.Add("Success", success.ToString());
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishInstallDownloadFinishedEvent)}", e);
                }
            });
        }

        /// <summary>
        /// Carries only the common context; the event name alone marks the change of location.
        /// </summary>
        public Task PublishInstallLocationChangedEvent()
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("ER01_InstallationChangeLocation");

                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishInstallLocationChangedEvent)}", e);
                }
            });
        }

        /// <summary>
        /// The single flag is sent as a "True"/"False" string under the key written here.
        /// </summary>
        public Task PublishInstallStartBtnClickedEvent(bool hasItunesOrMinimalDepInstalledAndRunning)
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("ER01_InstallationStartClicked");
                    evt.Properties.Add("HasItunesOrMinimalDepInstalledAndRunning", hasItunesOrMinimalDepInstalledAndRunning.ToString());
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishInstallStartBtnClickedEvent)}", e);
                }
            });
        }

        /// <summary>
        /// Builds and sends nothing, and does not read error. The already completed Task&lt;int&gt;
        /// holding 1 is returned as a plain Task, so callers cannot see that value without a cast.
        /// </summary>
        public Task PublishLibMobileException(string error)
        {
            return Task.FromResult( 1);
        }

        /// <summary>
        /// Includes the OS pair alongside the common context, built inside Task.Run.
        /// </summary>
        public Task DeviceBackupCanceledByUserOnFirstRun()
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("DeviceBackupCanceledByUserOnFirstRun");
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    var osVers = SysUtil.GetOSVersionAndCaption();
                    evt.Properties.Add("OS product name", osVers.Key);
                    evt.Properties.Add("OS version", osVers.Value);
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(DeviceBackupCanceledByUserOnFirstRun)}", e);
                }
            });
        }

        /// <summary>
        /// Runs synchronously. The scan type and backup source go as enum names, and the error text
        /// is sent as given.
        /// </summary>
        public Task PublishDatabaseUnreadableEvent(ScanType scanType, BackupSource backupSource, string errorMessage)
        {
            try
            {
                var evt = new MixpanelEvent("DatabaseUnreadableWhenScanning");
                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                evt.Properties.Add("ScanType", scanType.ToString());
                evt.Properties.Add("BackupSource", backupSource.ToString());
                evt.Properties.Add("Error", errorMessage);
                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishDatabaseUnreadableEvent)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Builds the scan-type list before the try, so a null list throws NullReferenceException
        /// out of this method to its caller rather than into the warning log.
        /// </summary>
        public Task PublishRecoverRestrictionCodeBtnPressed(string iosVersion, List<ScanType> scantypesChosen)
        {
            // Starts as null, so an empty list leaves the ScanTypesToScan value null rather than
            // an empty string.
            string scanTypesChosenWhenScanning = null;
            // Appends each enum name followed by a comma; += on a null string treats it as empty,
            // so two types X and Y give "X,Y,".
            scantypesChosen.ForEach(x => { scanTypesChosenWhenScanning += x + ","; });
            // Removes one character at the last comma found by ordinal search. That comma is
            // always the one appended after the final item, so "X,Y," becomes "X,Y".
            if (scanTypesChosenWhenScanning != null)
                scanTypesChosenWhenScanning = scanTypesChosenWhenScanning.Remove(scanTypesChosenWhenScanning.LastIndexOf(",", StringComparison.Ordinal), 1);
            try
            {
                var evt = new MixpanelEvent("RecoverRestrictionCodeBtnPressed");
                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                evt.Properties.Add("iOS version", iosVersion);
                evt.Properties.Add("ScanTypesToScan", scanTypesChosenWhenScanning);
                var osVers = SysUtil.GetOSVersionAndCaption();
                evt.Properties.Add("OS product name", osVers.Key);
                evt.Properties.Add("OS version", osVers.Value);
                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishDatabaseUnreadableEvent)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// The outcome picks the event name. Reason is added only on failure, even if it is null.
        /// The start and finish keys carry the same trailing spaces as in PublishScanPerformance.
        /// </summary>
        public Task PublishRecoverRestrictionCodeProcessFinished(bool hasSucceeded, string reason, string iosVersion, string scanStartTime, string scanStopTime, string duration)
        {
            try
            {
                var eventName = hasSucceeded ? "RecoverRestrictionCodeSuccess" : "RecoverRestrictionCodeFailed";
                var evt = new MixpanelEvent(eventName);
                if (!hasSucceeded)
                    evt.Properties.Add("Reason", reason);
                evt.Properties.Add("iOS version", iosVersion);
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Started on ", scanStartTime);
                evt.Properties.Add("Finished on ", scanStopTime);
                evt.Properties.Add("Duration", duration);
                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                var osVers = SysUtil.GetOSVersionAndCaption();
                evt.Properties.Add("OS product name", osVers.Key);
                evt.Properties.Add("OS version", osVers.Value);
                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishScanPerformance)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Runs synchronously and sends the three versions found on the computer next to the three
        /// versions from the server, using the parameter names as keys. All six are passed through
        /// as strings, without any comparison here.
        /// </summary>
        public Task PublishAppleDriversOutdated(string bonjourVersionOnComputer, string appleMobileDeviceSupportVersionOnComputer, string appleApplicationSupportVersionOnComputer,
            string bonjourVersionOnServer, string appleMobileDeviceSupportVersionOnServer, string appleApplicationSupportVersionOnServer)
        {
            try
            {
                var evt = new MixpanelEvent("AppleDriversOutdated");
                evt.Properties.Add("bonjourVersionOnComputer", bonjourVersionOnComputer);
                evt.Properties.Add("appleMobileDeviceSupportVersionOnComputer", appleMobileDeviceSupportVersionOnComputer);
                evt.Properties.Add("appleApplicationSupportVersionOnComputer", appleApplicationSupportVersionOnComputer);
                evt.Properties.Add("bonjourVersionOnServer", bonjourVersionOnServer);
                evt.Properties.Add("appleMobileDeviceSupportVersionOnServer", appleMobileDeviceSupportVersionOnServer);
                evt.Properties.Add("appleApplicationSupportVersionOnServer", appleApplicationSupportVersionOnServer);
                evt.Properties.Add("Product Name", _productName);
                evt.Properties.Add("Platform", "Win");
                evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                var osVers = SysUtil.GetOSVersionAndCaption();
                evt.Properties.Add("OS product name", osVers.Key);
                evt.Properties.Add("OS version", osVers.Value);
                _api.Track(evt);
            }
            catch (Exception e)
            {
                _logger.WarnException($"Exception in {nameof(PublishAppleDriversOutdated)}", e);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// acceptDownloadiTunes maps true to "Download iTunes" and false to "Ignore".
        /// </summary>
        public Task PublishAppleDriversOutdatedUserAction(bool acceptDownloadiTunes)
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("AppleDriversOutdatedUserAction");
                    evt.Properties.Add("Action", acceptDownloadiTunes ? "Download iTunes" : "Ignore");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    var osVers = SysUtil.GetOSVersionAndCaption();
                    evt.Properties.Add("OS product name", osVers.Key);
                    evt.Properties.Add("OS version", osVers.Value);
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishAppleDriversOutdatedUserAction)}", e);
                }
            });
        }

        /// <summary>
        /// Carries only context and the OS pair; the crash details themselves are not part of this
        /// event.
        /// </summary>
        public Task PublishRecoveryLibHasCrashed()
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("RecoveryLibHasCrashed");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    var osVers = SysUtil.GetOSVersionAndCaption();
                    evt.Properties.Add("OS product name", osVers.Key);
                    evt.Properties.Add("OS version", osVers.Value);
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishRecoveryLibHasCrashed)}", e);
                }
            });
        }

        /// <summary>
        /// processType defaults to null and is sent as ProcessStep even then; the flag is sent as a
        /// "True"/"False" string.
        /// </summary>
        public Task PublishInstallerCloseEvent(bool closedDuringProcessRunning, string processType = null)
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("ER01_InstallerClosed");

                    evt.Properties.Add("ClosedDuringProcessRunning", closedDuringProcessRunning.ToString());
                    evt.Properties.Add("ProcessStep", processType);
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Architecture", SysUtil.ProgramBits.ToString());
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishInstallerCloseEvent)}", e);
                }
            });
        }

        /// <summary>
        /// The count of available incremental backups is added as an int, together with the OS
        /// pair.
        /// </summary>
        public Task IncrementalBackupAboutToStart(int numberOfIncBackupsForDeviceAvailable)
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("IncrementalBackupAboutToStart");
                    evt.Properties.Add("numberOfIncBackupsForDeviceAvailable", numberOfIncBackupsForDeviceAvailable);
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    var osVers = SysUtil.GetOSVersionAndCaption();
                    evt.Properties.Add("OS product name", osVers.Key);
                    evt.Properties.Add("OS version", osVers.Value);
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(IncrementalBackupAboutToStart)}", e);
                }
            });
        }

        /// <summary>
        /// Carries product name, platform and build number only, with no architecture or OS pair.
        /// </summary>
        public Task PublishActivationPopupShownEraser()
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("ActivationPopupShown");
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishActivationPopupShownEraser)}", e);
                }
            });
        }

        /// <summary>
        /// Same minimal property set as PublishActivationPopupShownEraser, under the cancel event
        /// name.
        /// </summary>
        public Task PublishEraseProcessCanceled()
        {
            return Task.Run(() =>
            {
                try
                {
                    var evt = new MixpanelEvent("EraseProcessCanceled");
                    evt.Properties.Add("Product Name", _productName);
                    evt.Properties.Add("Platform", "Win");
                    evt.Properties.Add("Build Number", AssemblyInfo.Version.ToString());
                    _api.Track(evt);
                }
                catch (Exception e)
                {
                    _logger.WarnException($"Exception in {nameof(PublishEraseProcessCanceled)}", e);
                }
            });
        }
    }
}
