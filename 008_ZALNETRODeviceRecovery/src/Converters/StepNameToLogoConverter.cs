/*
 * Picks the logo brush for a workflow step from the application resources, with an alternate
 * hovered brush chosen by the converter parameter. The bound value is turned into a string and
 * parsed as StepNamesEnum, so the enum value or its name both work. Each listed step maps to a
 * pair of resource keys, one plain and one hovered. Unlisted steps and failed parses give null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace ZALNETRO.DeviceRecovery.Converters
{
    /// <summary>
    /// Converts a StepNamesEnum value to its corresponding brush
    /// in the application resources
    /// </summary>
    [ValueConversion(typeof(ED.Shared.Utils.StepNamesEnum), typeof(DrawingBrush))]
    public class StepNameToLogoConverter : DependencyObject, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            var stepName = value.ToString();

            ED.Shared.Utils.StepNamesEnum step;

            if (!Enum.TryParse(stepName, out step))
            {
                return null;
            }
            // With no parameter the plain brush is used.
            var hovered = false;

            if (parameter != null)
            {
                // The parameter is read as text, so "True" or "true" selects the hovered brush.
                // Any other text fails to parse and leaves hovered false.
                bool.TryParse(parameter.ToString(), out hovered);
            }

            string resourceName;
            // Example: ViewData with parameter "true" resolves the key
            // StepDisplayScanResultHoveredLogoBrush, and without a parameter
            // StepDisplayScanResultLogoBrush.
            switch (step)
            {
                case ED.Shared.Utils.StepNamesEnum.ConnectDevice:
                    resourceName = !hovered ? "StepConnectDeviceLogoBrush" : "StepConnectDeviceHoveredLogoBrush";
                    break;
                case ED.Shared.Utils.StepNamesEnum.TrustDevice:
                    resourceName = !hovered ? "StepTrustDeviceLogoBrush" : "StepTrustDeviceHoveredLogoBrush";
                    break;
                case ED.Shared.Utils.StepNamesEnum.ScanDevice:
                    resourceName = !hovered ? "StepScanDeviceLogoBrush" : "StepScanDeviceHoveredLogoBrush";
                    break;
                case ED.Shared.Utils.StepNamesEnum.SelectDataTypes:
                    resourceName = !hovered ? "StepSelectDataTypesLogoBrush" : "StepSelectDataTypesHoveredLogoBrush";
                    break;
                case ED.Shared.Utils.StepNamesEnum.EraseSelected:
                    resourceName = !hovered ? "StepEraseSelectedLogoBrush" : "StepEraseSelectedHoveredLogoBrush";
                    break;
                case ED.Shared.Utils.StepNamesEnum.EraseCompleted:
                    resourceName = !hovered ? "StepEraseCompletedLogoBrush" : "StepEraseCompletedHoveredLogoBrush";
                    break;
                case ED.Shared.Utils.StepNamesEnum.ViewData:
                    resourceName = !hovered ? "StepDisplayScanResultLogoBrush" : "StepDisplayScanResultHoveredLogoBrush";
                    break;
                case ED.Shared.Utils.StepNamesEnum.ViewDataSavedScan:
                    resourceName = !hovered ? "StepViewSavedScanLogoBrush" : "StepViewSavedScanHoveredLogoBrush";
                    break;
                case ED.Shared.Utils.StepNamesEnum.ExportData:
                    resourceName = !hovered ? "StepExportLogoBrush" : "StepExportHoveredLogoBrush";
                    break;
                case ED.Shared.Utils.StepNamesEnum.SelectItunesBackup:
                    resourceName = !hovered ? "StepSelectItunesBackupLogoBrush" : "StepSelectItunesBackupHoveredLogoBrush";
                    break;
                case ED.Shared.Utils.StepNamesEnum.DecryptBackup:
                    resourceName = !hovered ? "StepDecryptBackupLogoBrush" : "StepDecryptBackupHoveredLogoBrush";
                    break;            
                // None and the steps without a logo, such as ExportToDesktop or OpenFolder, return
                // null here rather than throwing.
                default:
                    return null;
            }

            // The as cast yields null when the resource exists but is not a DrawingBrush, so a
            // resource of another type shows no logo instead of failing.
            return Application.Current.FindResource(resourceName) != null
                ? Application.Current.FindResource(resourceName) as DrawingBrush
                : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
