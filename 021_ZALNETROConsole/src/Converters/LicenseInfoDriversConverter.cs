using ZALNETRO.Infrastructure.Data;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ZALNETRO.Console.Converters
{
  /// <summary>
  /// Конвертирует тип лицнезии и кол-во лицензируемых драйверов в строку.
  /// </summary>
  public class LicenseInfoDriversConverter : DependencyObject, IMultiValueConverter
  {
    #region Dependency Properties

    /// <summary>
    /// Регистрирует свойство <see cref="EmptyDataText"/>.
    /// </summary>
    public static readonly DependencyProperty EmptyDataTextProperty = DependencyProperty
      .Register("EmptyDataText", typeof(string), typeof(LicenseInfoDriversConverter), new FrameworkPropertyMetadata(null));

    #endregion Dependency Properties

    #region Properties

    /// <summary>
    /// Получает или устанавливает текст при не заданных данных.
    /// </summary>
    public string EmptyDataText
    {
      get { return (string)GetValue(EmptyDataTextProperty); }
      set { SetValue(EmptyDataTextProperty, value); }
    }

    #endregion Properties

    #region IMultiValueConverter Members

    /// <summary>
    /// Конвертирует тип лицнезии и кол-во лицензируемых драйверов в строку.
    /// </summary>
    /// <param name="values">Данные для конвертации.</param>
    /// <param name="targetType">Тип привязываемого свойства.</param>
    /// <param name="parameter">Дополнительный параметр.</param>
    /// <param name="culture">Культура привязки.</param>
    /// <returns>Строка.</returns>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      // Any count other than two, or a null array, gives EmptyDataText.
      if (values != null && values.Length == 2)
      {
        // The two values may come in either order. If the second one is a LicenseMode, the number
        // is taken from the first.
        var svcOrLicType = values[1] is LicenseMode;
        // The number must be a boxed int. Any other type, such as long or string, becomes null and
        // ends up as EmptyDataText.
        var number = values[svcOrLicType ? 0 : 1] as int?;

        if (number != null)
        {
          // For example, 3 and a mode whose value is 5 give "3/5", because D formats an enum as
          // its integer value. If the other value is not an enum or integer, D throws
          // FormatException.
          return string.Format("{0}/{1:D}", number, values[svcOrLicType ? 1 : 0]);
        }
      }

      return EmptyDataText;
    }

    /// <summary>
    /// Не поддерживается.
    /// </summary>
    /// <exception cref="NotSupportedException">Always.</exception>
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }

    #endregion IMultiValueConverter Members
  }
}
