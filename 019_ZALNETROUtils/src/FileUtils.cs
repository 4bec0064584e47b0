using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace ZALNETRO.Utils
{
    public static class FileUtils
    {
        const int ERROR_SHARING_VIOLATION = 32;
        const int ERROR_LOCK_VIOLATION = 33;

        /// <summary>
        /// Lock probe by an exclusive read-write open; missing files and other errors count as not locked.
        /// </summary>
        public static bool IsFileLocked(string file)
        {
            if (!File.Exists(file)) return false;
            try
            {
                // Asking for write access with FileShare.None fails whenever any other handle is
                // open.
                using (File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
            }
            catch (IOException ex)
            {
                // The low 16 bits of the HRESULT are the Win32 error. For example, 0x80070020
                // gives 32, a sharing violation.
                int errorCode = Marshal.GetHRForException(ex) & 0xFFFF;
                return errorCode == ERROR_SHARING_VIOLATION || errorCode == ERROR_LOCK_VIOLATION;
            }
            catch { }
            // Access denied and other errors land here and count as not locked.
            return false;
        }

        public static async Task<string> ReadTextAsync(string path)
        {
            // StreamReader uses a byte order mark when one is present, otherwise UTF-8.
            using (var reader = new StreamReader(path))
            {
                return await reader.ReadToEndAsync();
            }
        }
    }
}
