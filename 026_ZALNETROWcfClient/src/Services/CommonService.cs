/*
 * Wraps a duplex service channel so callers can initialise the remote service, register for
 * callbacks, list devices, request window visibility changes and ping it, each as a Task. Every
 * method hands a Begin/End operation pair and its arguments to the one channel built in the
 * constructor, so all calls share that channel and the callback object it carries. InitAsync is
 * the only method with local work: it resolves a backup folder and adjusts its access control
 * before calling the service.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ZALNETRO.Enums;
using ZALNETRO.Utils;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using ZALNETRO.WcfClient.Utils;
using Ninject.Extensions.Logging;

namespace ZALNETRO.WcfClient.Services
{
    public class CommonService : BaseService,
        ICommonService
    {
        private readonly DuplexWcfClientChannel<ICommonActions> _clientProxy;

        #region Constructors

        public CommonService(ILogger logger, ICommonActionsCallback callback)
            : base(logger)
        {
            // The callback object goes into the channel so the service can call back into this
            // client; the channel is created once and reused by every method.
            _clientProxy = new DuplexWcfClientChannel<ICommonActions>(callback);
        }

        #endregion

        #region Public methods

        public Task InitAsync(DirectoryInfo userFolder)
        {
            // Takes index 0 of the returned folder list; an empty list would throw here, before
            // any remote call is made.
            DirectoryInfo backupFolder = FolderUtils.GetItunesBackupsFolder()[0];
            // Access control is adjusted locally first, so the folder is already prepared when the
            // service receives it.
            FolderUtils.EnsureItunesBackupsFolderAccessControl();

            return _clientProxy.InvokeAsync(channel => channel.BeginInit, channel => channel.EndInit, userFolder, backupFolder);
        }

        public Task RegisterForCallbackAsync(CallbackType type)
        {
            return _clientProxy.InvokeAsync(channel => channel.BeginRegisterForCallback, channel => channel.EndRegisterForCallback, type);
        }

        public async Task<IEnumerable<Device>> GetDevices(DeviceType deviceType)
        {
            // The array from the service is returned as the IEnumerable itself.
            Device[] devices = await _clientProxy.InvokeAsync<DeviceType, Device[]>(channel => channel.BeginGetDevices, channel => channel.EndGetDevices, deviceType);

            return devices;
        }

        public Task UnregisterForAppUpdatesAsync()
        {
            return _clientProxy.InvokeAsync(channel => channel.BeginUnRegisterFromAppUpdates, channel => channel.EndUnRegisterFromAppUpdates);
        }

        public Task RequestConsoleChangeVisibility(bool isVisible)
        {
            return _clientProxy.InvokeAsync(channel => channel.BeginRequestConsoleChangeVisibility, channel => channel.EndRequestConsoleChangeVisibility, isVisible);
        }

        public Task RequestRecoveryToolChangeVisibility(bool isVisible)
        {
            return _clientProxy.InvokeAsync(channel => channel.BeginRequestRecoveryToolChangeVisibility, channel => channel.EndRequestRecoveryToolChangeVisibility, isVisible);
        }

        public Task<bool> PingAsync()
        {
            return _clientProxy.InvokeAsync<bool>(channel => channel.BeginPing, channel => channel.EndPing);
        }

        #endregion
    }
}
