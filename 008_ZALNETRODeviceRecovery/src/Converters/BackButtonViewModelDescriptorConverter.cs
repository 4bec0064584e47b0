/*
 * Tells a binding, as a boolean, whether the bound view model is the Step2ViewModel of the iOS
 * backup recovery tab. Null and every other type give false.
 */
using System;
using System.Windows.Data;

namespace ZALNETRO.DeviceRecovery.Converters
{
    public class BackButtonViewModelDescriptorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }

            // The is check also matches a class derived from Step2ViewModel.
            if (value is ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIosBackup.Step2ViewModel)
            {
                return true;
            }

           return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
