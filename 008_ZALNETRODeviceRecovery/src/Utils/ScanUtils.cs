using System.Windows;
using CommonServiceLocator;
using ZALNETRO.Enums;
using ZALNETRO.RecoveryLib;

namespace ZALNETRO.DeviceRecovery.Utils
{
    public static class ScanUtils
    {
        /// <summary>
        /// True when a saved scan of the app's device type exists, from any source.
        /// </summary>
        public static bool IsASavedScanAvailable() =>
            ServiceLocator.Current.GetInstance<IManifestProvider>().ContainsSavedScans(((App)Application.Current).DeviceType, BackupSource.FromAll);
    }
}
