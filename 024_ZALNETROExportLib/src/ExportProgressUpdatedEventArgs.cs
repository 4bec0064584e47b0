using System;

namespace ZALNETRO.ExportLib
{
    /// <summary>
    /// Progress of the running export call: 0 to 100 per Export* call; for ExportDataToPdf the
    /// count of done steps, three per item (read, laid out, written).
    /// </summary>
    public class ExportProgressUpdatedEventArgs : EventArgs
    {
        public decimal Progress { get; }

        public ExportProgressUpdatedEventArgs(decimal progress)
        {
            Progress = progress;
        }
    }
}
