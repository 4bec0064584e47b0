/*
 * Helpers around the recovery library. GetQueryForScanType asks Wrapper for a retrieval query
 * keyed by the OS major and minor version and the scan type, and returns null on any failure. The
 * internal SerialThread uses the same worker-thread handoff as the public one. HasColumn checks
 * whether a data record has a named column.
 */
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.RecoveryLibWrapper.Interop;
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Threading;

namespace ZALNETRO.RecoveryLibWrapper.Utils
{
    public class RecoveryLibUtils
    {
        /// <summary>
        /// On .NET Framework, this attribute lets the catch below also take corrupted-state
        /// exceptions such as access violations.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public static string GetQueryForScanType(ScanType scanType, string deviceOsVersion)
        {
            if (string.IsNullOrEmpty(deviceOsVersion))
                return null;

            Version osVersion;
            // Version.TryParse needs at least a major and a minor part. "14.3.1" gives 14 and 3,
            // while "14" fails and returns null.
            if (!System.Version.TryParse(deviceOsVersion, out osVersion))
                return null;

            string query = null;

            try
            {
                // The build and revision parts are not used. Any exception leaves the query null.
                query = Wrapper.GetRetrievalQuery(osVersion.Major, osVersion.Minor, scanType); 
            }
            catch
            {
            }          

            return query;
        }
    }

    /// <summary>
    /// Same polling worker and _func handoff as the public SerialThread, but Execute here takes no
    /// lock around the handoff.
    /// </summary>
    internal class SerialThread
    {
        public delegate void Func();

        private volatile Func _func;

        private volatile Exception _exception;
        private Thread _thread;
        private volatile bool _run = true;

        public SerialThread()
        {
            _thread = new Thread(ThreadLoop);
            _thread.Start();
        }

        public void Destroy()
        {
            _run = false;        
            _thread.Join();      

            _func = null;        
            _thread = null;   
            _exception = null;   
        }

        /// <summary>
        /// Publishes the delegate, waits in 1 ms steps until the worker clears it, and then
        /// rethrows the worker's exception on this thread.
        /// </summary>
        public void Execute(Func func)
        {
            _func = func;
            while (_func != null)
                Thread.Sleep(1);  
            if (_exception != null)
                throw _exception;
        }

        private void ThreadLoop()
        {
            while (_run)
            {
                if (_func != null)
                {
                    // The exception is reset before each run, so a failure from an earlier call is
                    // not rethrown later.
                    _exception = null;
                    try
                    {
                        _func();
                    }
                    catch (Exception ex)
                    {

                        _exception = ex;
                    }
                    _func = null;
                }

                Thread.Sleep(1);
            }
        }
    }

    internal static class SQLiteDatareaderExtension
    {
        /// <summary>
        /// Scans the columns in order and compares their names case-insensitively with the
        /// invariant culture; a record with no columns gives false.
        /// </summary>
        internal static bool HasColumn(this IDataRecord dr, string columnName)
        {
            for (int i = 0; i < dr.FieldCount; i++)
            {
                if (dr.GetName(i).Equals(columnName, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }
    }
}
