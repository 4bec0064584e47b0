/*
 * Carries the location of a freshly downloaded compatibility database: the directory path and file
 * name, both fixed when the event is constructed.
 */
using System;

namespace ZALNETRO.Updater.CompatibilityDb
{
    public class CompatibilityDbSuccessfullyDownloadedEventArgs : EventArgs
    {
        public string DbPath { get; private set; }
        public string DbFilename { get; private set; }

        public CompatibilityDbSuccessfullyDownloadedEventArgs(string dbPath, string dbFilename)
        {
            DbPath = dbPath;
            DbFilename = dbFilename;
        }
    }
}
