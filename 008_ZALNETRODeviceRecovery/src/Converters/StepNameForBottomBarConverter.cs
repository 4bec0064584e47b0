/*
 * Turns a workflow step value into the upper-case caption shown on the bottom bar, looking the
 * caption text up by resource key in the application resources. The input is turned into a string
 * and parsed back as StepNamesEnum, so both the enum value and its name as text are accepted. Some
 * steps have no caption and return null, while several steps share one key.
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
    public class StepNameForBottomBarConverter : DependencyObject, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // Enum.TryParse also accepts numeric text, so a number that matches no member still
            // parses and is handled by the switch.
            var stepName = value.ToString();

            ED.Shared.Utils.StepNamesEnum step;

            if (!Enum.TryParse(stepName, out step))
            {
                return null;
            }

            string resource;
            switch (step)
            {
                    // None, ConnectDevice and TrustDevice have no bottom-bar caption, so the
                    // converter returns null for them.
                    case ED.Shared.Utils.StepNamesEnum.None:
                        return null;
                    case ED.Shared.Utils.StepNamesEnum.ConnectDevice:
                        return null;
    		        case ED.Shared.Utils.StepNamesEnum.TrustDevice:
                        return null;
                case ED.Shared.Utils.StepNamesEnum.ScanDevice:
                    resource = "BottomBarStepScanDevice";
                    break;
                case ED.Shared.Utils.StepNamesEnum.SelectDataTypes:
                    resource = "BottomBarStepContinueToSpecifyData";
                    break;
                // ViewData and EraseSelected share one caption, as do SelectItunesBackup and
                // ExportData further down.
                case ED.Shared.Utils.StepNamesEnum.ViewData:
                case ED.Shared.Utils.StepNamesEnum.EraseSelected:
                    resource = "BottomBarStepScanResult";
                    break;
                case ED.Shared.Utils.StepNamesEnum.EraseCompleted:
                    resource = "BottomBarStepEraseDataCompleted";
                    break;
                case ED.Shared.Utils.StepNamesEnum.ViewDataSavedScan:
                    resource = "BottomBarViewSavedScan";
                    break;
                case ED.Shared.Utils.StepNamesEnum.SelectItunesBackup:
                    resource = "BottomBarContinue";
                    break;
                case ED.Shared.Utils.StepNamesEnum.ExportData:
                    resource = "BottomBarContinue";
                    break;   
        		case ED.Shared.Utils.StepNamesEnum.ExportToDesktop:
                    resource = "BottomBarExportToDesktop";
                    break;    
            	case ED.Shared.Utils.StepNamesEnum.RestoreToDevice:
                    resource = "BottomBarRestoreToDevice";
                    break;    
            	case ED.Shared.Utils.StepNamesEnum.PrintToPdf:
                    resource = "BottomBarPrintToPdf";
                    break;    
               	case ED.Shared.Utils.StepNamesEnum.DecryptBackup:
                    resource = "BottomBarDecryptBackup";
                    break;  
            	case ED.Shared.Utils.StepNamesEnum.OpenFolder:
                    resource = "BottomBarOpenExportFolder";
                    break;              
                // Any parsed value without a case, such as numeric text for an undefined member,
                // throws here instead of returning null, unlike the logo and title converters.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // FindResource is called twice: the first call only decides whether to return null,
            // and the second result is cast to string.
            if (Application.Current.FindResource(resource) == null)
            {
                return null;
            }

            // ToUpperInvariant gives the same result under any culture, so a caption "Scan"
            // becomes "SCAN".
            return ((string)Application.Current.FindResource(resource))?.ToUpperInvariant();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
