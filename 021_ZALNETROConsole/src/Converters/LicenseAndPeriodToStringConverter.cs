using ZALNETRO.Infrastructure.Data;
using ZALNETRO.UIComponents.Converters;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace ZALNETRO.Console.Converters
{
  /// <summary>
  /// Converts license type and license period to string.
  /// </summary>
  public class LicenseAndPeriodToStringConverter : LicenseToStringConverter, IMultiValueConverter
  {
    #region Properties

    /// <summary>
    /// Resouce for "Lifetime" text.
    /// </summary>
    public string LifetimeResourceKey { get; set; }
    /// <summary>
    /// Resouce for "1 year" text.
    /// </summary>
    public string OneYearResourcekey { get; set; }

    /// <summary>
    /// Text for lifetime.
    /// </summary>
    protected string Lifetime
    {
      // A null key becomes string.Empty, because a null key would throw. A missing resource gives
      // null, and the cast keeps that null.
      get { return (string)Application.Current.Resources[LifetimeResourceKey ?? string.Empty]; }
    }
    /// <summary>
    /// Text for 1 year period.
    /// </summary>
    protected string OneYear
    {
      // If the key is missing, the value is null, and Convert then shows the licence text without
      // a period.
      get { return (string)Application.Current.Resources[OneYearResourcekey ?? string.Empty]; }
    }

    #endregion Properties

    #region IMultiValueConverter Members

    /// <summary>
    /// Converts license and license period based on spec.
    /// </summary>
    /// <param name="values">License type then period type.</param>
    /// <param name="targetType">Not used.</param>
    /// <param name="parameter">Not used.</param>
    /// <param name="culture">Not used.</param>
    /// <returns>Returns converted string.</returns>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      // Values are picked by type, not by position, so their order in the binding does not matter.
      // A missing mode falls back to LicenseMode's default value.
      var license = values.OfType<LicenseMode>().FirstOrDefault();
      // A missing bool counts as false, so the one-year text is used.
      var isLifetime = values.OfType<bool>().FirstOrDefault();
      // Only the text for the chosen period is looked up, so a resource missing for that period
      // alone drops the suffix.
      var period = isLifetime
        ? Lifetime
        : OneYear;
      // The base single-value converter turns the mode into its text, and it receives the same
      // target type, parameter and culture.
      var licText = base.Convert(license, targetType, parameter, culture);

      // A null period gives the plain licence text. LicenseMode.None gives Trial, from the base
      // class. Otherwise the result is "licence (period)", for example "X (1 year)".
      return period == null
        ? licText
        : license == LicenseMode.None
          ? Trial
          : string.Format("{0} ({1})", licText, period);
    }

    /// <summary>
    /// Not implemented.
    /// </summary>
    /// <exception cref="System.NotSupportedException">Any call raises.</exception>
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }

    #endregion IMultiValueConverter Members
  }
}
