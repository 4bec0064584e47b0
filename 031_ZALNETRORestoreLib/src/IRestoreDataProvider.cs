using System.Collections.Generic;
using System.Threading.Tasks;
using ZALNETRO.Enums;
using ZALNETRO.RecoveryLib.Data;

namespace ZALNETRO.RestoreLib
{
    /// <summary>
    /// Writes items of a saved scan back to the device through the restore app installed on it.
    /// Each Restore call answers false when nothing was handed to the app.
    /// </summary>
    public interface IRestoreDataProvider
    {
        /// <summary>Developer mode also keeps a copy of each payload in %TEMP%\ZALNETRO.Restore.</summary>
        void InitDeveloperMode(bool developerMode);

        Task<bool> CheckRecoveryAppInstalledAsync(DeviceType deviceType, string udid);

        /// <summary>ids are message ids of the conversations.</summary>
        Task<bool> RestoreConversationsAsync(ScanDescription scanDescription, List<long> ids);
        /// <summary>ids are WhatsApp message ids.</summary>
        Task<bool> RestoreWhatsappConversationsAsync(ScanDescription scanDescription, List<long> ids);
        Task<bool> RestoreContactsAsync(ScanDescription scanDescription, List<long> ids);
        Task<bool> RestoreNotesAsync(ScanDescription scanDescription, List<long> ids);
        Task<bool> RestoreCallsAsync(ScanDescription scanDescription, List<long> ids);
        Task<bool> RestoreEventsAsync(ScanDescription scanDescription, List<long> ids);
    }
}
