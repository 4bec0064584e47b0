/*
 * Describes one ready drive: its storage kind, root name, total and free bytes, file system,
 * volume label and the device path given to the recovery tool, all fixed once constructed.
 */
using ZALNETRO.Enums;

namespace ZALNETRO.DiskScanLib
{
	public class DiskInfo
	{
		public StorageUnitType UnitType { get; private set; }
		public string DriveName { get; private set; }
		public long TotalSize { get; private set; }
		public long AvailableSize { get; private set; }
		public string FileSystem { get; private set; }
		public string VolumeLabel { get; private set; }
		/// <summary>
		/// DriveUtils.GetDrives sets this to the physical disk ID when the drive is alone on its
		/// disk, and otherwise to a \\.\X: volume path.
		/// </summary>
		public string DriveNameForPhotorec { get; private set; }

		public DiskInfo(StorageUnitType unitType, string driveName, long totalSize, long availableSize, string fileSystem,
			string volumeLabel, string driveNameForPhotoRec)
		{
			UnitType = unitType;
			DriveName = driveName;
			TotalSize = totalSize;
			AvailableSize = availableSize;
			FileSystem = fileSystem;
			VolumeLabel = volumeLabel;
			DriveNameForPhotorec = driveNameForPhotoRec;
		}
	}
}
