using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ZALNETRO.Console.Converters
{
  /// <summary>
  /// Converts license expiration date to string.
  /// </summary>
  /// <remarks>
  /// When <see cref="EmptyDateText"/> has value, then it will be used for <see cref="DateTime.MinValue"/>.
  /// </remarks>
  public class ExpirationDateConverter : DependencyObject, IValueConverter
  {
    #region Dependency Properties

    /// <summary>
    /// Regsiters dependency property <see cref="EmptyDateText"/>.
    /// </summary>
    public static readonly DependencyProperty EmptyDateTextProperty = DependencyProperty
      .Register("EmptyDateText", typeof(string), typeof(ExpirationDateConverter), new FrameworkPropertyMetadata(null));

    #endregion Dependency Properties

    #region Properties

    /// <summary>
    /// Gets or sets text for empty <see cref="DateTime"/>.
    /// </summary>
    /// <remarks>
    /// Example text "Lifetime".
    /// </remarks>
    public string EmptyDateText
    {
      // This is a dependency property on a DependencyObject, so XAML can bind it, for example to a
      // localised resource.
      get { return (string)GetValue(EmptyDateTextProperty); }
      set { SetValue(EmptyDateTextProperty, value); }
    }

    #endregion Properties

    #region IValueConverter Members

    /// <summary>
    /// Converts expiration date.
    /// </summary>
    /// <param name="value">Expiration date.</param>
    /// <param name="targetType">Not used.</param>
    /// <param name="parameter">Not used.</param>
    /// <param name="culture">Not used.</param>
    /// <returns>Date or <see cref="EmptyDateText"/>.</returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Only DateTime values are formatted; a null or any other type is returned unchanged.
      if (value is DateTime)
      {
        var dateTimeValue = (DateTime)value;
        // default(DateTime) is DateTime.MinValue and stands for no expiry. It shows EmptyDateText,
        // which is null unless it has been set.
        return dateTimeValue == default(DateTime)
          ? EmptyDateText
          : string.Format("{0:d}", dateTimeValue);
      }
      // The value falls through unconverted, so the binding shows whatever it passed in.
      return value;
    }

    /// <summary>
    /// Not implemented.
    /// </summary>
    /// <exception cref="System.NotSupportedException">Any call raises.</exception>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }

    #endregion IValueConverter Members
  }
}
