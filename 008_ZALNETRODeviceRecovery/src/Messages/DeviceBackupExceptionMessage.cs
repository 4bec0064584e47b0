/*
 * Describes a device-backup failure by kind, and NotEnoughSpace is the only kind declared. All
 * properties have private setters, so every value is fixed at construction. The long constructor
 * fills the partition name, the numeric Space and the needed-space text together.
 */
using System;

namespace ZALNETRO.DeviceRecovery.Messages
{
    class DeviceBackupExceptionMessage
    {
        #region enum : DeviceBackupExceptionType

        public enum DeviceBackupExceptionType
        {
            NotEnoughSpace
        }

        #endregion

        public DeviceBackupExceptionType DeviceBackupException { get; private set; }
        public string HardDriveParitionName { get; private set; }
        public string SpaceNeededStr { get; private set; }
        public long Space { get; private set; }

        /// <summary>
        /// Sets only the kind, so the partition name and needed-space text stay null and Space
        /// stays zero.
        /// </summary>
        public DeviceBackupExceptionMessage(DeviceBackupExceptionType deviceBackupExceptionType)
        {
            DeviceBackupException = deviceBackupExceptionType;
        }

        public DeviceBackupExceptionMessage(DeviceBackupExceptionType deviceBackupExceptionType, String hardDriveParitionName, long space, String spaceNeeded)
        {
            DeviceBackupException = deviceBackupExceptionType;
            HardDriveParitionName = hardDriveParitionName;
            Space = space;
            SpaceNeededStr = spaceNeeded;
        }
    }
}
