/*
 * Checks for a newer compatibility database and downloads it, reporting a finished download only
 * through the event.
 */
using System;

namespace ZALNETRO.Updater.CompatibilityDb
{
    public interface ICompatibilityDbUpdateService
    {
        CompatibilityDbVersionInfo CheckForCompatibilityUpdatedVersion();
        void DownloadCompatibilityDb(Uri compatibilityDbFileUrl);

        event EventHandler<CompatibilityDbSuccessfullyDownloadedEventArgs> CompatibilityDbSuccessfullyDownloaded;
    }
}
