/*
 * Checks whether another handle prevents opening a file for exclusive read-write access.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace ZALNETRO.DiskScanLib.Utils
{
	public class FileUtils
	{
		const long ERROR_SHARING_VIOLATION = 32;
		const long ERROR_LOCK_VIOLATION = 33;

		public static bool IsFileLocked(string file)
		{
			if (File.Exists(file))
			{
				FileStream stream = null;
				try
				{
					stream = File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
				}
				catch (Exception ex)
				{
					// The low 16 bits of the HRESULT hold the Win32 code; for example, 0x80070020
					// masks to 32, a sharing violation.
					int errorCode = Marshal.GetHRForException(ex) & ((1 << 16)-1);
					if (ex is IOException && (errorCode == ERROR_SHARING_VIOLATION || errorCode == ERROR_LOCK_VIOLATION))
					{
						return true;
					}
				}
				finally
				{
					if (stream != null)
						stream.Close();
				}
			}

			// A missing file, a successful open or any other error counts as not locked.
			return false;
		}
	}
}
