// Stands in for the native recovery library lib\recovery_library.dll and its interop class: serves
// the queries of the query file (015 querys.xml) and recovers no deleted records.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json;
using ZALNETRO.Enums.RecoveryLibWrapper;

namespace ZALNETRO.RecoveryLibWrapper.Interop
{
    public static class Wrapper
    {
        private enum State { None, Ready, Paused, Stopped }

        private static readonly object Sync = new object();
        private static volatile State _state;
        private static XDocument _queries;

        /// <summary>1 when the backup folder and the query file are there (the file is loaded), else 0.</summary>
        public static long Init(ref RecoveryParameters parameters)
        {
            lock (Sync)
            {
                _state = State.None;
                if (!Directory.Exists(parameters.BackupPath) || !File.Exists(parameters.QueryFilePath)) return 0;
                _queries = XDocument.Load(parameters.QueryFilePath);
                _state = State.Ready;
                return 1;
            }
        }

        /// <summary>
        /// The type's queries as JSON [{subname, hashname, query}], in file order. The file holds one
        /// set, for current iOS schemas, so the version does not select among them.
        /// </summary>
        public static string GetRetrievalQuery(int major, int minor, ScanType scanType)
        {
            var queries = _queries ?? throw new InvalidOperationException("Init was not called");
            return JsonConvert.SerializeObject(queries.Root.Elements("query").Where(q => (string)q.Attribute("type") == scanType.ToString())
                .Select(q => new { subname = (string)q.Attribute("subname") ?? "", hashname = (string)q.Attribute("hashname"), query = q.Value.Trim() }));
        }

        /// <summary>Waits while paused; finds no deleted records.</summary>
        public static void Recover(int mode, DeviceOS deviceOs, ScanType scanType)
        {
            lock (Sync)
                if (_state == State.None) throw new InvalidOperationException("Init was not called");
            while (_state == State.Paused) Thread.Sleep(50);
        }

        public static string GetData() => "[]";

        public static void Pause(DeviceOS deviceOs) => Move(State.Ready, State.Paused);

        public static void Resume(DeviceOS deviceOs) => Move(State.Paused, State.Ready);

        public static void Stop(DeviceOS deviceOs)
        {
            lock (Sync)
                if (_state != State.None) _state = State.Stopped;
        }

        private static void Move(State from, State to)
        {
            lock (Sync)
                if (_state == from) _state = to;
        }
    }
}
