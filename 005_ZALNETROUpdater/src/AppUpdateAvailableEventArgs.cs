/*
 * Carries an available update's version string and download link as event data, wrapped in an
 * EventArgs subclass.
 */
using System;

namespace ZALNETRO.Updater
{
    public class AppUpdateAvailableEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor, which accepts null unchecked; the VersionInfo's own
        /// properties stay publicly settable.
        /// </summary>
        public VersionInfo VersionInfo { get; private set; }

        public AppUpdateAvailableEventArgs(VersionInfo versionInfo)
        {
            this.VersionInfo = versionInfo;
        }
    }

    public class VersionInfo
    {
        public string Version { get; set; }
        public string DownloadLink { get; set; }
    }
}
