/*
 * Configures a 540×320 splash window that is centred on screen, stays on top, cannot be resized
 * and has no border or taskbar button.
 */
using System.Windows;

namespace ZALNETRO.Console.Controls
{
  /// <summary>
  /// Класс, кастомизирующий SplashScreen.
  /// </summary>
  public class CustomSplashScreen : Window
  {
    #region Constructors

    /// <summary>
    /// Создаёт экземпляр класса SplashScreen.
    /// </summary>
    public CustomSplashScreen()
    {
      Width = 540;
      Height = 320;
      ShowInTaskbar = false;
      WindowStartupLocation = WindowStartupLocation.CenterScreen;
      ResizeMode = ResizeMode.NoResize;
      WindowStyle = WindowStyle.None;
      Topmost = true;
      // WPF allows transparency only when WindowStyle is None, so the style above must stay None.
      AllowsTransparency = true;
    }

    #endregion Constructors
  }
}
