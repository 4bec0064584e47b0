/*
 * Registers the console's view models with the Ninject kernel and removes their bindings on
 * unload. Shell, tab, state and information models use singleton scope, so every consumer shares
 * one instance and its state for as long as the kernel keeps it. Popup, dialog and tray-popup
 * models use transient scope and are built anew on each request. Load must run before anything
 * resolves these types.
 */
using ZALNETRO.Console.ViewModel;
using ZALNETRO.Console.ViewModel.Popups;
using ZALNETRO.Console.ViewModel.Tabs;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Modules;

namespace ZALNETRO.Console.DIModules
{
  /// <summary>
  /// Модуль моделей представлений Ninject.
  /// </summary>
  public class ViewModelsModule : NinjectModule
  {
    /// <summary>
    /// Конфигурирует Ninject. Регистрирует модели представлений.
    /// </summary>
    public override void Load()
    {
      #region Windows ViewModels

      // Service models.
      Kernel.Bind<ConfigurationViewModel>().ToSelf().InSingletonScope();
      Kernel.Bind<LicenseInfoViewModel>().ToSelf().InSingletonScope();
      Kernel.Bind<ProductComparisonViewModel>().ToSelf().InSingletonScope();

      // Tray icon view model.
      Kernel.Bind<NotifyIconViewModel>().ToSelf().InSingletonScope();

      // Информационные модели.
      Kernel.Bind<ScanStateViewModel>().ToSelf().InSingletonScope();
      Kernel.Bind<AdvertViewModel>().ToSelf().InSingletonScope();

      // Вкладки.
      Kernel.Bind<TabViewModelBase>().To<HomeTabViewModel>().InSingletonScope();
      // Five implementations share the TabViewModelBase service, so Ninject treats a request for a
      // single TabViewModelBase as ambiguous; consumers receive all of them together by injecting
      // a collection of the base type.
      Kernel.Bind<TabViewModelBase>().To<SupportTabViewModel>().InSingletonScope();
      Kernel.Bind<TabViewModelBase>().To<StoreTabViewModel>().InSingletonScope();
      Kernel.Bind<TabViewModelBase>().To<SettingsTabViewModel>().InSingletonScope();
      Kernel.Bind<TabViewModelBase>().To<CompatibilityTabViewModel>().InSingletonScope();

      // Главная.
      Kernel.Bind<ShellViewModel>().ToSelf().InSingletonScope();

      // Модели представления для всплывающих окон и диалогов.
      Kernel.Bind<ActivationPopupViewModel>().ToSelf().InTransientScope();
      // Transient scope gives each dialog opening its own view model, so values entered in an
      // earlier showing do not carry over.
      Kernel.Bind<AboutPopupViewModel>().ToSelf().InTransientScope();
      Kernel.Bind<ExitConfirmationViewModel>().ToSelf().InTransientScope();
      Kernel.Bind<UpdatePopupViewModel>().ToSelf().InTransientScope();
      Kernel.Bind<ScanPopupViewModel>().ToSelf().InTransientScope();

      // Модели представления для всплывающих окон из трея.
      Kernel.Bind<ScanDeviceInTrayViewModel>().ToSelf().InTransientScope();
      // Tray popups are also transient, so several can exist at once without sharing state.
      Kernel.Bind<AdvertInTrayViewModel>().ToSelf().InTransientScope();
      Kernel.Bind<ScanCompletedInTrayViewModel>().ToSelf().InTransientScope();

      // Остальные.
      Kernel.Bind<CompatibilityStateViewModel>().ToSelf().InSingletonScope();
      // Unlike the other popup models, this one is a singleton, so every resolution returns the
      // same instance.
      Kernel.Bind<NoConnectionPopupViewModel>().ToSelf().InSingletonScope();

      #endregion Windows ViewModels
    }

    /// <summary>
    /// Освобождает конфигурацию Ninject.
    /// </summary>
    public override void Unload()
    {
      #region Windows ViewModels

      // Unbind clears every binding registered for the named service type.
      Kernel.Unbind<ConfigurationViewModel>();
      Kernel.Unbind<LicenseInfoViewModel>();
      Kernel.Unbind<ProductComparisonViewModel>();

      Kernel.Unbind<NotifyIconViewModel>();

      Kernel.Unbind<ScanStateViewModel>();
      Kernel.Unbind<AdvertViewModel>();

      Kernel.Unbind<HomeTabViewModel>();
      Kernel.Unbind<SupportTabViewModel>();
      Kernel.Unbind<StoreTabViewModel>();
      Kernel.Unbind<SettingsTabViewModel>();
      Kernel.Unbind<CompatibilityTabViewModel>();

      Kernel.Unbind<ShellViewModel>();

      Kernel.Unbind<ActivationPopupViewModel>();
      Kernel.Unbind<AboutPopupViewModel>();
      Kernel.Unbind<ExitConfirmationViewModel>();
      Kernel.Unbind<UpdatePopupViewModel>();
      Kernel.Unbind<ScanPopupViewModel>();

      Kernel.Unbind<ScanDeviceInTrayViewModel>();
      Kernel.Unbind<AdvertInTrayViewModel>();
      Kernel.Unbind<ScanCompletedInTrayViewModel>();

      Kernel.Unbind<CompatibilityStateViewModel>();

      #endregion Windows ViewModels
      
      base.Unload();
    }
  }
}
