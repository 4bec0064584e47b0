/*
 * Pairs a file-system event with a reset event so both can be passed as one state object.
 */
using System.IO;
using System.Threading;

namespace ZALNETRO.DiskScanLib
{
	internal class ProcessFileArgs
	{
		public FileSystemEventArgs EventArgs { get; private set; }
		public ManualResetEvent ResetEvent { get; private set; }

		public ProcessFileArgs(FileSystemEventArgs eventArgs, ManualResetEvent resetEvent)
		{
			EventArgs = eventArgs;
			ResetEvent = resetEvent;
		}
	}
}
