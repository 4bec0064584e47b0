/*
 * Registers the console's WPF views with the Ninject kernel and unbinds them on unload. The shell
 * window and the tray-icon view are singletons, so the kernel hands out one shared instance.
 * Message, dialog and tray popups are transient, so each resolution builds a new window object.
 */
using ZALNETRO.Console.View;
using ZALNETRO.Console.View.Popups;
using ZALNETRO.UIComponents.Popups;
using Ninject.Modules;

namespace ZALNETRO.Console.DIModules
{
  /// <summary>
  /// Модуль представлений Ninject.
  /// </summary>
  public class ViewsModule : NinjectModule
  {
    /// <summary>
    /// Конфигурирует Ninject. Регистрирует представления.
    /// </summary>
    public override void Load()
    {
      #region Windows

      Kernel.Bind<ShellView>().ToSelf().InSingletonScope();
      Kernel.Bind<NotifyIconView>().ToSelf().InSingletonScope();

      // Общие.
      Kernel.Bind<MessagePopupView>().ToSelf().InTransientScope();

      // Плавающие.
      Kernel.Bind<NoConnectionPopupView>().ToSelf().InTransientScope();

      // Диалоги.
      Kernel.Bind<ExitConfirmationView>().ToSelf().InTransientScope();
      // A WPF window cannot be shown again once it is closed, so each dialog display needs a fresh
      // instance, which transient scope supplies.
      Kernel.Bind<ActivationPopupView>().ToSelf().InTransientScope();
      Kernel.Bind<AboutPopupView>().ToSelf().InTransientScope();
      Kernel.Bind<UpdatePopupView>().ToSelf().InTransientScope();
      Kernel.Bind<ScanPopupView>().ToSelf().InTransientScope();

      // Всплывающие окна из трея.
      Kernel.Bind<AdvertView>().ToSelf().InTransientScope();
      // The kernel never caches transient tray popups, so a closed popup is not handed out again.
      Kernel.Bind<ScanDeviceInTrayView>().ToSelf().InTransientScope();
      Kernel.Bind<AdvertInTrayView>().ToSelf().InTransientScope();
      Kernel.Bind<ScanCompletedInTrayView>().ToSelf().InTransientScope();

      #endregion Windows
    }

    /// <summary>
    /// Освобождает конфигурацию Ninject.
    /// </summary>
    public override void Unload()
    {
      #region Windows

      // Each Unbind removes the bindings for that one view type.
      Kernel.Unbind<ShellView>();
      Kernel.Unbind<NotifyIconView>();

      Kernel.Unbind<MessagePopupView>();

      Kernel.Unbind<ExitConfirmationView>();
      Kernel.Unbind<ActivationPopupView>();
      Kernel.Unbind<AboutPopupView>();
      Kernel.Unbind<UpdatePopupView>();
      Kernel.Unbind<ScanPopupView>();
      Kernel.Unbind<AdvertView>();

      Kernel.Unbind<ScanDeviceInTrayView>();
      Kernel.Unbind<AdvertInTrayView>();
      Kernel.Unbind<ScanCompletedInTrayView>();

      #endregion Windows

      base.Unload();
    }
  }
}
