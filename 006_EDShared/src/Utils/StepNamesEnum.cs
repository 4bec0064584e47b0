namespace ED.Shared.Utils
{
	/// <summary>
	/// Names of wizard steps, used to bind views to view models; None means no step.
	/// </summary>
	public enum StepNamesEnum
	{
		None,
		ConnectDevice,
		TrustDevice,
		BackupDevice,
		SelectDataTypes,
		ScanResult,
		EraseSelected,
		EraseCompleted,
		Continue,
		ExportRestoreFunction,
		ExportToDesktop,
		PrintToPdf,
		RestoreToDevice,
		ViewSavedScan,
		SelectItunesBackup,
		DecryptBackup,
        OpenFolder
	}
}
