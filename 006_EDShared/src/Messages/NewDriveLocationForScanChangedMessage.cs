/*
 * Message reporting a newly chosen drive for scanning, pairing its System.IO.DriveInfo with a flag
 * for whether that drive is the session default.
 */
using System.IO;

namespace ED.Shared.Messages
{
    public class NewDriveLocationForScanChangedMessage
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
