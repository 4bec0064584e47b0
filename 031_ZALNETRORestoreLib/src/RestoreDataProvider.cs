using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ninject.Extensions.Logging;
using ZALNETRO.Enums;
using ZALNETRO.LibImobileDevice.Afc;
using ZALNETRO.LibImobileDevice.Plist;
using ZALNETRO.RecoveryLib;
using ZALNETRO.RecoveryLib.Data;
using AfcClient = ZALNETRO.LibImobileDevice.Afc.Client;
using HouseArrestClient = ZALNETRO.LibImobileDevice.HouseArrest.Client;
using InstallationProxyClient = ZALNETRO.LibImobileDevice.InstallationProxy.Client;
using LibDevice = ZALNETRO.LibImobileDevice.Device.Device;
using LockdownClient = ZALNETRO.LibImobileDevice.Lockdown.Client;
using NotificationProxyClient = ZALNETRO.LibImobileDevice.NotificationProxy.Client;

namespace ZALNETRO.RestoreLib
{
    /// <summary>
    /// Finds the restore app with the installation proxy, writes the items as JSON into its
    /// Documents folder through house arrest, then posts "&lt;app id&gt;.restore.&lt;kind&gt;" so the app
    /// imports them. With the device not attached nothing is read or sent.
    /// </summary>
    public class RestoreDataProvider : IRestoreDataProvider
    {
        /// <summary>
        /// This is also the house-arrest target and the prefix of the notification names, so it has
        /// to match the app on the device.
        /// </summary>
        public const string RestoreAppId = "com.zalnetro.restore";
        private const string Label = "ZALNETRO";

        private readonly ILogger _logger;
        private readonly IRecoveryDataProvider _recoveryDataProvider;
        private bool _developerMode;

        public RestoreDataProvider(ILogger logger, IRecoveryDataProvider recoveryDataProvider)
        {
            _logger = logger;
            _recoveryDataProvider = recoveryDataProvider;
        }

        public void InitDeveloperMode(bool developerMode) => _developerMode = developerMode;

        public Task<bool> CheckRecoveryAppInstalledAsync(DeviceType deviceType, string udid) => Task.Run(() =>
        {
            if (!IsAttached(deviceType, udid)) return false;
            using (var device = new LibDevice(udid))
            using (var lockdown = new LockdownClient(device, Label, true))
            using (var service = lockdown.StartInstallationProxyService())
            using (var proxy = new InstallationProxyClient(device, service))
            using (var options = proxy.GetNewClientOptionsDictionary())
            {
                // Only user-installed apps are listed; the restore app is one of them.
                options.Add("ApplicationType", "User");
                // A reply that is not an array gives false instead of an exception.
                var apps = proxy.Browse(options) as PlistArray;
                // Entries without a string CFBundleIdentifier are skipped.
                return apps != null && apps.OfType<PlistDict>().Any(app =>
                    app.TryGetValue("CFBundleIdentifier", out var id) && (id as PlistValue)?.StringValue == RestoreAppId);
            }
        });

        public Task<bool> RestoreConversationsAsync(ScanDescription scanDescription, List<long> ids) =>
            Restore("messages", scanDescription, ids, _recoveryDataProvider.GetMessagesAsync);

        public Task<bool> RestoreWhatsappConversationsAsync(ScanDescription scanDescription, List<long> ids) =>
            Restore("whatsapp", scanDescription, ids, _recoveryDataProvider.GetWhatsappMessagesAsync);

        public Task<bool> RestoreContactsAsync(ScanDescription scanDescription, List<long> ids) =>
            Restore("contacts", scanDescription, ids, _recoveryDataProvider.GetContactsAsync);

        public Task<bool> RestoreNotesAsync(ScanDescription scanDescription, List<long> ids) =>
            Restore("notes", scanDescription, ids, _recoveryDataProvider.GetNotesAsync);

        public Task<bool> RestoreCallsAsync(ScanDescription scanDescription, List<long> ids) =>
            Restore("calls", scanDescription, ids, _recoveryDataProvider.GetCallsAsync);

        public Task<bool> RestoreEventsAsync(ScanDescription scanDescription, List<long> ids) =>
            Restore("events", scanDescription, ids, _recoveryDataProvider.GetEventsAsync);

        /// <summary>
        /// Exact, case-sensitive match against the attached UDIDs.
        /// </summary>
        private static bool IsAttached(DeviceType deviceType, string udid) =>
            (deviceType == DeviceType.Iphone || deviceType == DeviceType.Ipad) && LibDevice.GetDeviceList().Contains(udid);

        private async Task<bool> Restore<T>(string kind, ScanDescription scanDescription, List<long> ids, Func<ScanDescription, IList<long>, Task<List<T>>> read)
        {
            var udid = scanDescription.DeviceId;
            if (!IsAttached(scanDescription.DeviceType, udid))
            {
                _logger.Warn($"Restore {kind}: device {udid} is not attached.");
                return false;
            }
            try
            {
                // This may return fewer items than ids; the log line below shows both counts.
                var items = await read(scanDescription, ids);
                var data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(items));
                // Written before sending, so the copy exists even when Send fails; each kind
                // overwrites its previous file.
                if (_developerMode)
                {
                    var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ZALNETRO.Restore"));
                    File.WriteAllBytes(Path.Combine(folder.FullName, kind + ".json"), data);
                }
                // Send makes blocking native calls, so it runs off the caller's thread.
                await Task.Run(() => Send(udid, kind, data));
                _logger.Info($"Restore {kind}: {items.Count} of {ids.Count} items sent to {udid}.");
                return true;
            }
            catch (Exception ex)
            {
                // Read, serialization and device failures all end here: callers get false, never
                // an exception.
                _logger.ErrorException($"Restore {kind} failed", ex);
                return false;
            }
        }

        private static void Send(string udid, string kind, byte[] data)
        {
            using (var device = new LibDevice(udid))
            using (var lockdown = new LockdownClient(device, Label, true))
            {
                using (var service = lockdown.StartHouseArrestService())
                using (var houseArrest = new HouseArrestClient(device, service))
                {
                    // An Error in the reply stops the send before any file is written.
                    using (var reply = houseArrest.SendCommand("VendDocuments", RestoreAppId))
                        if (reply.TryGetValue("Error", out var error))
                            throw new InvalidOperationException($"House arrest refused {RestoreAppId}: {(error as PlistValue)?.StringValue}");
                    // The AFC client works inside the app container that VendDocuments opened; a
                    // payload of the same kind overwrites the earlier one.
                    using (var afc = new AfcClient(houseArrest))
                        AfcFile.WriteAllBytes(afc, $"/Documents/{kind}.json", data);
                }
                // The notification is posted only after the file is written, so the app imports a
                // complete payload; a failed write throws before this point.
                using (var service = lockdown.StartNotificationProxyService())
                using (var notificationProxy = new NotificationProxyClient(device, service))
                    notificationProxy.PostNotification($"{RestoreAppId}.restore.{kind}");
            }
        }
    }
}
