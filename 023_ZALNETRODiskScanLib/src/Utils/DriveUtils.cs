/*
 * Lists ready drives of one type as DiskInfo records and uses WMI to find which physical disk
 * holds each volume. A drive alone on its disk gets that disk's device ID for the recovery tool,
 * while drives sharing a disk get their own volume paths. GetDriveVolumeSerialNumber separately
 * reads a volume serial through the Win32 GetVolumeInformation call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using ZALNETRO.Enums;

namespace ZALNETRO.DiskScanLib.Utils
{
	public static class DriveUtils
	{
		[DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
		private static extern long GetVolumeInformation(
            string PathName,
            StringBuilder VolumeNameBuffer,
            UInt32 VolumeNameSize,
            ref UInt32 VolumeSerialNumber,
            ref UInt32 MaximumComponentLength,
            ref UInt32 FileSystemFlags,
            StringBuilder FileSystemNameBuffer,
            UInt32 FileSystemNameSize);

		/// <summary>
		/// Only Fixed and Removable are accepted; any other type throws.
		/// </summary>
		public static IEnumerable<DiskInfo> GetDrives(DriveType driveType)
		{
			StorageUnitType type;
			switch (driveType)
			{
				case DriveType.Removable:
					type = StorageUnitType.RemovableStorage;
					break;
				case DriveType.Fixed:
					type = StorageUnitType.InernalHdd;
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(driveType), driveType, null);
			}
			return DriveInfo.GetDrives().Where(drive => drive.IsReady && drive.DriveType == driveType)
				.Select(d => new { Drive = d, RealPath = GetModelFromDrive(d.Name.Replace("\\", ""))})
				.GroupBy(g => g.RealPath).SelectMany(g =>
				{
					// Example: if C: is alone on disk 0, it gets that disk's DeviceID, while D:
					// and E: on disk 1 get \\.\D: and \\.\E:. Drives whose lookup failed share a
					// null or empty key and form one group, and a lone drive in that group keeps
					// the null or empty value.
					if (g.Count() == 1)
					{
						var drive = g.First().Drive;
						return new List<DiskInfo>
						{
							new DiskInfo(type, drive.Name, drive.TotalSize, drive.AvailableFreeSpace, drive.DriveFormat,
								drive.VolumeLabel, g.Key)
						};
					}
					else
					{
						return g.Select(d => new DiskInfo(type, d.Drive.Name, d.Drive.TotalSize, d.Drive.AvailableFreeSpace,
							d.Drive.DriveFormat, d.Drive.VolumeLabel, $"\\\\.\\{d.Drive.Name.Substring(0, 2)}"));
					}
				});
		}

		/// <summary>
		/// Expects a letter followed by a colon, such as C:; any other length returns an empty
		/// string. It walks from the logical disk to its partition to its disk drive and returns
		/// the first drive's DeviceID, or null if nothing matches or the query throws.
		/// </summary>
		public static string GetModelFromDrive(string driveLetter)
		{
			if (driveLetter.Length != 2)
				return "";
			try
			{
				using (var dlSearcher = new ManagementObjectSearcher("ASSOCIATORS OF {Win32_LogicalDisk.DeviceID='" + EscapeWql(driveLetter) + "'} WHERE ResultClass=Win32_DiskPartition"))
				{
					foreach (ManagementObject dlQueryObj in dlSearcher.Get())
					{
						using (var searcher = new ManagementObjectSearcher("ASSOCIATORS OF {Win32_DiskPartition.DeviceID='" + EscapeWql(Convert.ToString(dlQueryObj["DeviceID"])) + "'} WHERE ResultClass=Win32_DiskDrive"))
						{
							foreach (var queryObj in searcher.Get())
							{
								return (string)queryObj["DeviceID"];
							}
						}
					}
				}
			}
			catch
			{
				return null;
			}
			return null;
		}

		/// <summary>
		/// Escapes backslashes and single quotes so values fit inside the quoted WQL key; null
		/// stays null.
		/// </summary>
		private static string EscapeWql(string value)
		{
			return value?.Replace("\\", "\\\\").Replace("'", "\\'");
		}

		/// <summary>
		/// Takes a bare letter, so C becomes C:\; returns the serial as uppercase hex, or null if
		/// the call leaves it at zero or throws.
		/// </summary>
		public static string GetDriveVolumeSerialNumber(string drive_letter)
		{
			drive_letter += ":\\";
			try
			{
				UInt32 serNum = 0;
				UInt32 maxCompLen = 0;
				StringBuilder VolLabel = new StringBuilder(256); // Label
				UInt32 VolFlags = new UInt32();
				StringBuilder FSName = new StringBuilder(256); // File System Name
				GetVolumeInformation(drive_letter, VolLabel, (UInt32)VolLabel.Capacity, ref serNum, ref maxCompLen, ref VolFlags, FSName, (UInt32)FSName.Capacity);
				if (serNum == 0) return null;
				return serNum.ToString("X");
			}
			catch (Exception)
			{
			}
			return null;
		}
	}
}
