/*
 * Pairs a System.IO DriveInfo with a flag saying whether that drive is the session default. Both
 * values are fixed when the message is built.
 */
using ZALNETRO.Utils;
using System.IO;

namespace ZALNETRO.DeviceRecovery.Messages
{
    class NewDriveLocationForScanChangedMessage
    {
        public bool IsDefaultDriveForSession { get; private set; }
        public DriveInfo DriveInfo { get; private set; }

        public NewDriveLocationForScanChangedMessage(bool isDefaultDriveForSession, DriveInfo driveInfo)
        {
            IsDefaultDriveForSession = isDefaultDriveForSession;
            DriveInfo = driveInfo;
        }
    }
}
