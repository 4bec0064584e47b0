/*
 * Names the wizard steps: device connection, trust, backup, selection, scan, erase, export, PDF
 * printing and restore, followed by the recovery tool's steps. Members take implicit values in
 * declaration order.
 */
namespace ED.Shared.Utils
{
	public enum StepNamesEnum
	{
		/// <summary>
		/// As the first member, None is the default value, and inserting a member before the end
		/// shifts every later value.
		/// </summary>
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
        OpenFolder,
        // Recovery tool (008) steps
        ScanDevice,
        ViewData,
        ViewDataSavedScan,
        ExportData,
        ExportAndRestoreStep1,
        ExportAndRestoreStep2_BeforeYouRestoreExportPopup,
        ExportAndRestoreStep2_ExportDataToComputerPopup,
        ExportAndRestoreStep2_PrintToPdfPopup,
        ExportAndRestoreStep2_ExportCompleted,
        RecoverFromIos,
        RecoverFromIosBackup,
        StepRecoveryIOsStep2,
        Step2iOS,
        RecoverFromIosStep4,
        RECOVERFROMIOSSTEP3,
        RECOVERFROMIOSSTEP4,
        VerifyingBackupStepName,
        DecryptingBackupStepName,
        RecoveryStep,
        OpenSavedScanStep1,
        OpenSavedScanStep2,
	}
}
