using ZALNETRO.MVVM.Infrastructure;
using Ninject.Modules;
using MvvmDialogs;

namespace ZALNETRO.Console.DIModules
{
  /// <summary>
  /// Модуль сервисов Ninject.
  /// </summary>
  public class ServicesModule : NinjectModule
  {
    /// <summary>
    /// Конфигурирует Ninject. Регистрирует службы.
    /// </summary>
    public override void Load()
    {
      // ToMethod makes a new DialogService on each resolve, because no scope is set, and every one
      // finds its dialog types through DialogTypeLocator.LocateDialogType.
      Kernel.Bind<IDialogService>().ToMethod(context => new DialogService(dialogTypeLocator: DialogTypeLocator.LocateDialogType));
    }

    /// <summary>
    /// Освобождает конфигурацию Ninject.
    /// </summary>
    public override void Unload()
    {
      // The binding is removed before base.Unload so the kernel holds no dialog service once this
      // module is unloaded.
      Kernel.Unbind<IDialogService>();
      base.Unload();
    }
  }
}
