/*
 * Event payloads for a scan: one carries the number of files stored and whether the worker ended
 * by cancellation, the other carries each newly stored file.
 */
using System;

namespace ZALNETRO.DiskScanLib
{
	public class DiskRecoveryFinishedArgs : EventArgs
	{
		public int NumberOfFilesRecovered { get; private set; }
		public bool IsCancelled { get; private set; }

		public DiskRecoveryFinishedArgs(int numberOfFilesRecovered, bool isCancelled)
		{
			NumberOfFilesRecovered = numberOfFilesRecovered;
			IsCancelled = isCancelled;
		}
	}

	public class DiskRecoveryFileRecoveredArgs : EventArgs
	{
		public Data.DiscoveredFile File { get; private set; }

		public DiskRecoveryFileRecoveredArgs(Data.DiscoveredFile file)
		{
			File = file;
		}
	}
}
