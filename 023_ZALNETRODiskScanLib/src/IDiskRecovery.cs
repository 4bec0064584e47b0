/*
 * Contract for the recovery service: list drives and supported extensions, prepare a scan with
 * Init, then start or stop it while events report each stored file and the end.
 */
using System;
using System.Collections.Generic;
using ZALNETRO.DiskScanLib.Extensions;
using ZALNETRO.Enums;

namespace ZALNETRO.DiskScanLib
{
	public interface IDiskRecovery
	{
		event EventHandler<DiskRecoveryFinishedArgs> ScanFinished;
		event EventHandler<DiskRecoveryFileRecoveredArgs> FileRecovered;

		IEnumerable<DiskInfo> GetDrives();
		IDictionary<ContentType, IList<FileExtension>> SupportedExtensions { get; }
		bool Init(string driveToScan, System.IO.DirectoryInfo outputDir, IEnumerable<FileExtension> typesToRecover);
		void StartScan();
		void StopScan();
	}
}
