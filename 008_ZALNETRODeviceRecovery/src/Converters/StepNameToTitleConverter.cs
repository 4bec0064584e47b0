/*
 * Gives the title text of a workflow step. It maps the parsed StepNamesEnum to a resource key and
 * reads that string from the application resources. Parsing goes through the value's string form,
 * so enum values and their names as text both work. Unparsable input and steps without a title
 * give null.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ZALNETRO.DeviceRecovery.Converters
{
    /// <summary>
    /// Converts a StepNamesEnum value to its corresponding string
    /// in the application resources
    /// </summary>
    [ValueConversion(typeof(ED.Shared.Utils.StepNamesEnum), typeof(string))]
    public class StepNameToTitleConverter : DependencyObject, IValueConverter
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

            string resource;
            switch (step)
            {
                // Keys mostly follow the Step prefix plus the step name. The exceptions are
                // ViewDataSavedScan, which uses StepViewSavedScan, and SelectItunesBackup, which
                // uses StepRecoverFromItunes. Because the keys are written out here, renaming a
                // step in the enum does not change its key.
                case ED.Shared.Utils.StepNamesEnum.ConnectDevice:
                    resource = "StepConnectDevice";
                    break;
    		    case ED.Shared.Utils.StepNamesEnum.TrustDevice:
                    resource = "StepTrustDevice";
                    break;
                case ED.Shared.Utils.StepNamesEnum.ScanDevice:
                    resource = "StepScanDevice";
                    break;
                case ED.Shared.Utils.StepNamesEnum.SelectDataTypes:
                    resource = "StepSelectDataTypes";
                    break;
                case ED.Shared.Utils.StepNamesEnum.ViewData:
                    resource = "StepViewData";
                    break;
                case ED.Shared.Utils.StepNamesEnum.EraseSelected:
                    resource = "StepEraseSelected";
                    break;
                case ED.Shared.Utils.StepNamesEnum.EraseCompleted:
                    resource = "StepEraseCompleted";
                    break;
                case ED.Shared.Utils.StepNamesEnum.ViewDataSavedScan:
                    resource = "StepViewSavedScan";
                    break;
                case ED.Shared.Utils.StepNamesEnum.ExportData:
                    resource = "StepExportData";
                    break;
                case ED.Shared.Utils.StepNamesEnum.SelectItunesBackup:
                    resource = "StepRecoverFromItunes";
                    break;  
                case ED.Shared.Utils.StepNamesEnum.DecryptBackup:
                    resource = "StepDecryptBackup";
                    break;  
                // Steps without a title, including None, ExportToDesktop and RestoreToDevice,
                // return null.
                default:
                    return null;
            }

            // The title is returned as found, without the upper-casing that the bottom-bar
            // converter applies.
            return Application.Current.FindResource(resource) != null 
                ? (string)Application.Current.FindResource(resource) 
                : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
