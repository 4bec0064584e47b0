using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZALNETRO.Console.Controls
{
  /// <summary>
  /// Interaction logic for TitleControl.xaml
  /// </summary>
  public partial class TitleControl : UserControl
  {
    #region Dependency Properties

    /// <summary>
    /// Регистрирует свойство <see cref="IsTrialMode"/>.
    /// </summary>
    public static readonly DependencyProperty IsTrialModeProperty = DependencyProperty
      .Register("IsTrialMode", typeof(bool), typeof(TitleControl), new PropertyMetadata(false));

    /// <summary>
    /// Регистрирует свойство <see cref="LicenseHeader"/>.
    /// </summary>
    public static readonly DependencyProperty LicenseHeaderProperty = DependencyProperty
      .Register("LicenseHeader", typeof(string), typeof(TitleControl), new PropertyMetadata(null));

    /// <summary>
    /// Регистрирует свойство <see cref="BuyCommand"/>.
    /// </summary>
    public static readonly DependencyProperty BuyCommandProperty = DependencyProperty
      .Register("BuyCommand", typeof(ICommand), typeof(TitleControl), new PropertyMetadata(null));

    /// <summary>
    /// Регистрирует свойство <see cref="BuyCommandParameter"/>.
    /// </summary>
    public static readonly DependencyProperty BuyCommandParameterProperty = DependencyProperty
      .Register("BuyCommandParameter", typeof(object), typeof(TitleControl), new PropertyMetadata(null));

    /// <summary>
    /// Регистрирует свойство <see cref="UpgradeCommand"/>.
    /// </summary>
    public static readonly DependencyProperty UpgradeCommandProperty = DependencyProperty
      .Register("UpgradeCommand", typeof(ICommand), typeof(TitleControl), new PropertyMetadata(null));

    /// <summary>
    /// Регистрирует свойство <see cref="UpgradeCommandParameter"/>.
    /// </summary>
    public static readonly DependencyProperty UpgradeCommandParameterProperty = DependencyProperty
      .Register("UpgradeCommandParameter", typeof(object), typeof(TitleControl), new PropertyMetadata(null));

    /// <summary>
    /// Регистрирует свойство <see cref="CanActivate"/>.
    /// </summary>
    public static readonly DependencyProperty CanActivateProperty = DependencyProperty
      .Register("CanActivate", typeof(bool), typeof(TitleControl), new PropertyMetadata(false));

    /// <summary>
    /// Регистрирует свойство <see cref="ActivateCommand"/>.
    /// </summary>
    public static readonly DependencyProperty ActivateCommandProperty = DependencyProperty
      .Register("ActivateCommand", typeof(ICommand), typeof(TitleControl), new PropertyMetadata(null));

    #endregion Dependency Properties

    #region Constructors

    /// <summary>
    /// Создаёт экземпляр элемента заголовка.
    /// </summary>
    public TitleControl()
    {
      InitializeComponent();
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Gets or sets license mode.
    /// </summary>
    public bool IsTrialMode
    {
      // The default is false, so the title shows a full licence until a binding sets trial mode.
      get { return (bool)GetValue(IsTrialModeProperty); }
      set { SetValue(IsTrialModeProperty, value); }
    }
    /// <summary>
    /// Gets or sets license text.
    /// </summary>
    public string LicenseHeader
    {
      get { return (string)GetValue(LicenseHeaderProperty); }
      set { SetValue(LicenseHeaderProperty, value); }
    }

    /// <summary>
    /// Комадна для покупки лицензии.
    /// </summary>
    public ICommand BuyCommand
    {
      get { return (ICommand)GetValue(BuyCommandProperty); }
      set { SetValue(BuyCommandProperty, value); }
    }
    /// <summary>
    /// Параметр комадны <see cref="BuyCommand"/> для покупки лицензии.
    /// </summary>
    public object BuyCommandParameter
    {
      // This parameter is passed to BuyCommand as it is. It may be null, which is its default
      // value.
      get { return GetValue(BuyCommandParameterProperty); }
      set { SetValue(BuyCommandParameterProperty, value); }
    }

    /// <summary>
    /// Комадна для продления лицензии.
    /// </summary>
    public ICommand UpgradeCommand
    {
      get { return (ICommand)GetValue(UpgradeCommandProperty); }
      set { SetValue(UpgradeCommandProperty, value); }
    }
    /// <summary>
    /// Параметр комадны <see cref="UpgradeCommand"/> для продления лицензии.
    /// </summary>
    public object UpgradeCommandParameter
    {
      // This parameter is passed to UpgradeCommand as it is. It may be null, which is its default
      // value.
      get { return GetValue(UpgradeCommandParameterProperty); }
      set { SetValue(UpgradeCommandParameterProperty, value); }
    }

    /// <summary>
    /// Gets or sets value that indicates possibility of activation.
    /// </summary>
    public bool CanActivate
    {
      // The default is false, so activation is not offered until a binding enables it.
      get { return (bool)GetValue(CanActivateProperty); }
      set { SetValue(CanActivateProperty, value); }
    }

    /// <summary>
    /// Комадна для активации программы.
    /// </summary>
    public ICommand ActivateCommand
    {
      // Unlike Buy and Upgrade, activation has no parameter property, so the command gets no
      // parameter from this control.
      get { return (ICommand)GetValue(ActivateCommandProperty); }
      set { SetValue(ActivateCommandProperty, value); }
    }

    #endregion Properties
  }
}
