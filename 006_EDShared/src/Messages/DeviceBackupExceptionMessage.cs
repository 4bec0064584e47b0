/*
 * Message describing a failed device backup; the nested enum has one reason, NotEnoughSpace. The
 * one-argument constructor leaves the partition name and the needed-space text null and Space at
 * zero, so readers must not assume those fields are filled.
 */
namespace ED.Shared.Messages
{
    public class DeviceBackupExceptionMessage
    {
        public DeviceBackupExceptionType DeviceBackupException { get; private set; }
        public string HardDriveParitionName { get; private set; }
        /// <summary>
        /// Passed in as ready-made text beside the numeric Space; nothing here derives one from the
        /// other.
        /// </summary>
        public string SpaceNeededStr { get; private set; }
        public long Space { get; private set; }

        public DeviceBackupExceptionMessage(DeviceBackupExceptionType deviceBackupExceptionType)
        {
            DeviceBackupException = deviceBackupExceptionType;
        }

        public DeviceBackupExceptionMessage(DeviceBackupExceptionType deviceBackupExceptionType, string hardDriveParitionName, long space, string spaceNeeded)
        {
            DeviceBackupException = deviceBackupExceptionType;
            HardDriveParitionName = hardDriveParitionName;
            Space = space;
            SpaceNeededStr = spaceNeeded;
        }

        public enum DeviceBackupExceptionType
        {
            NotEnoughSpace
        }
    }
}
