namespace ZALNETRO.DeviceRecovery.Infrastructure
{
    public enum ExportSteps { ExportDataTypeChoice, Progress, Completion }

    /// <summary>
    /// Undefined is member 0, the default of an unset RestoreSteps.
    /// </summary>
    public enum RestoreSteps { Undefined, DeviceNotConnected, TrustComputer, InstallRestoreApp, RestoreDataTypeChoice, Progress, Completion }

    public enum ExportRestoreDataTypes { All, Current, Selected }

    public enum ModeSteps { ExportMode, RestoreMode, PrintPdfMode }
}
