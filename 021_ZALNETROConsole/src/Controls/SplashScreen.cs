namespace ZALNETRO.Console.Controls
{
  /// <summary>
  /// Класс, реализующий кастомный SplashScreen.
  /// </summary>
  public partial class SplashScreen : CustomSplashScreen
  {
    #region Constructors

    /// <summary>
    /// Создаёт экземпляр класса SplashScreen.
    /// </summary>
    public SplashScreen()
    {
      // InitializeComponent loads the XAML after the base constructor has set the size and style,
      // so values in the XAML override them.
      InitializeComponent();
    }

    #endregion Constructors
  }
}
