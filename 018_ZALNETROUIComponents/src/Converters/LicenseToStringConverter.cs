using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using ZALNETRO.Infrastructure.Data;

namespace ZALNETRO.UIComponents.Converters
{
    /// <summary>
    /// Shows a licence mode: the Trial text (resource TrialResourceKey) for every unlicensed mode,
    /// the mode's name otherwise.
    /// </summary>
    public class LicenseToStringConverter : IValueConverter
    {
        public string TrialResourceKey { get; set; }

        protected string Trial => (string)Application.Current.Resources[TrialResourceKey ?? string.Empty];

        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var mode = value as LicenseMode? ?? LicenseMode.None;
            return mode.PaidOrTrial() == LicenseMode.Trial ? Trial : mode.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
