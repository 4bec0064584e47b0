using ZALNETRO.Utils;
using System;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    /// <summary>
    /// Stores info about drive
    /// </summary>
    public class DriveDataInfo
    {
        /// <summary>
        /// Gets drive name.(E.x. C, D)
        /// </summary>
        public string DriveName { get; private set; }
        /// <summary>
        /// Gets drive name appended its total free disk space.
        /// </summary>
        public string DriveNameWithFormatedSpace { get; private set; }
        /// <summary>
        /// Get's drive's volume name.
        /// </summary>
        public string DriveVolumeName { get; private set; }
        /// <summary>
        /// Get's drive's total free for use.
        /// </summary>
        public long TotalFreeSpace { get; private set; }

        /// <summary>
        /// Initializes DriveDetails.
        /// </summary>
        /// <param name="driveName"></param>
        /// <param name="driveVolumeName"></param>
        /// <param name="totalFreeSpace"></param>
        public DriveDataInfo(string driveName, string driveVolumeName, long totalFreeSpace)
        {
            DriveName = driveName;
            DriveVolumeName = driveVolumeName;
            TotalFreeSpace = totalFreeSpace;
            // The label is fixed at construction, so refreshed data needs new instances. For name
            // "D:\" it reads "D:\ (" followed by the formatted free size and ")". The value comes
            // from DriveInfo, which never reports negative space, so the unsigned cast keeps it
            // unchanged.
            DriveNameWithFormatedSpace = driveName + " (" + FormatUtils.FormatFileSize((UInt64)totalFreeSpace) + ")";
        }
    }
}
