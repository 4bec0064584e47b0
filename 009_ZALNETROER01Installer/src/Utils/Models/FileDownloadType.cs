using System;

namespace ZALNETRO.ER01Installer.Utils.Models {
    /// <summary>
    /// Enum of files that can be downloaded
    /// </summary>
    public enum FileDownloadType {
        /// <summary>
        /// Values identify which of the two downloads is meant: the product itself or the iTunes
        /// component it needs.
        /// </summary>
        Software,
        iTunesDependency
    }
}
