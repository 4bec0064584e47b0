/*
 * Ninject module that registers the application's views with the kernel, each bound to itself so
 * the kernel builds the concrete view class on request. The shell view is kept as one shared
 * instance, while each popup and dialog view is created fresh on every resolution. Unload unbinds
 * the views again before handing over to the base module.
 */
using Ninject;
using Ninject.Modules;
using Ninject.Syntax;
using ZALNETRO.DeviceRecovery.View;
using ZALNETRO.DeviceRecovery.View.Popups;
using ZALNETRO.DeviceRecovery.View.ExportRestore;
using ZALNETRO.UIComponents.Popups;

namespace ZALNETRO.DeviceRecovery.DIModules
{
    public class ViewsModule : NinjectModule
    {
        public override void Load()
        {
            // Singleton scope makes every request for ShellView from this kernel return the same
            // instance, so state set on it is seen by all code that resolves it.
            Kernel.Bind<ShellView>().ToSelf().InSingletonScope();
            // Transient scope builds a new popup each time it is resolved. A popup that is shown,
            // closed and requested again starts as a new object rather than reusing the earlier
            // one.
            Kernel.Bind<MessagePopupView>().ToSelf().InTransientScope();
            Kernel.Bind<PopupWithStepsView>().ToSelf().InTransientScope(); 
            Kernel.Bind<ActivationPopupView>().ToSelf().InTransientScope();
            Kernel.Bind<ActivationUpgradePopupView>().ToSelf().InTransientScope();
            Kernel.Bind<DeviceCountExceededPopupView>().ToSelf().InTransientScope();
            

         	// Confirmation and notice popups. Each is bound the same way, and a new view type
         	// needs both a Bind here and an Unbind in Unload.
         	Kernel.Bind<NewDevicePromptPopupView>().ToSelf().InTransientScope();
            Kernel.Bind<StopScanConfirmationPopupView>().ToSelf().InTransientScope();
            Kernel.Bind<NewScanConfirmationPopupView>().ToSelf().InTransientScope();
            Kernel.Bind<CloseWindowConfirmationPopupView>().ToSelf().InTransientScope();
            Kernel.Bind<RestorePopupView>().ToSelf().InTransientScope();
            Kernel.Bind<CancelExportConfirmationPopupView>().ToSelf().InTransientScope();
            Kernel.Bind<CancelRestoreConfirmationPopupView>().ToSelf().InTransientScope();
            Kernel.Bind<DeleteScanConfirmationPopupView>().ToSelf().InTransientScope();
            Kernel.Bind<AdvancedSearchPopupView>().ToSelf().InTransientScope();
            Kernel.Bind<UnlockContentPopupView>().ToSelf().InTransientScope();
            Kernel.Bind<ConnectiOSTroubleshootPopupView>().ToSelf().InTransientScope();
            Kernel.Bind<DiscountPopupView>().ToSelf().InTransientScope();
            Kernel.Bind<NoMessageFoundOnFirstrunPopupView>().ToSelf().InTransientScope();
            Kernel.Bind<NoDataFoundPopupView>().ToSelf().InTransientScope();
            Kernel.Bind<ScanCompletedPopupView>().ToSelf().InTransientScope();
            Kernel.Bind<ScanCompletedFirstRunPopupView>().ToSelf().InTransientScope();
            Kernel.Bind<NotEnoughFreeSpacePopupView>().ToSelf().InTransientScope();
            Kernel.Bind<ForceUpdatePopupView>().ToSelf().InTransientScope();
            Kernel.Bind<UpdatePopupView>().ToSelf().InTransientScope();
            Kernel.Bind<RestartSoftwareConfirmationPopupView>().ToSelf().InTransientScope();
            Kernel.Bind<ActivationPopupRestrictionView>().ToSelf().InTransientScope();
            Kernel.Bind<ItunesVersionOutOfDateView>().ToSelf().InTransientScope();
            Kernel.Bind<TurnOnFlightModePopupView>().ToSelf().InTransientScope();
            Kernel.Bind<NoUpdateAvailablePopupView>().ToSelf().InTransientScope();
            
            // Views about incremental backup and going back home, plus the export free-space
            // notice, bound like the popups above.
            Kernel.Bind<WhatsIsIncrementalBackupView>().ToSelf().InTransientScope();
            Kernel.Bind<EncryptedDeviceNotCompatibleWithIncBackupView>().ToSelf().InTransientScope();
            Kernel.Bind<GoBackHomeConfirmationPopupView>().ToSelf().InTransientScope();
            Kernel.Bind<NotEnoughFreeSpaceForExportPopupView>().ToSelf().InTransientScope();
        }

        public override void Unload()
        {
            // Unbind removes the bindings registered for the given type, so each view bound in
            // Load is listed again here.
            Kernel.Unbind<ShellView>();
            Kernel.Unbind<MessagePopupView>();
            Kernel.Unbind<PopupWithStepsView>();
            Kernel.Unbind<ActivationPopupView>();
            Kernel.Unbind<ActivationUpgradePopupView>();
            Kernel.Unbind<DeviceCountExceededPopupView>();

            
            Kernel.Unbind<NewDevicePromptPopupView>();
            Kernel.Unbind<StopScanConfirmationPopupView>();
            Kernel.Unbind<NewScanConfirmationPopupView>();
            Kernel.Unbind<CloseWindowConfirmationPopupView>();
            Kernel.Unbind<RestorePopupView>();
            Kernel.Unbind<CancelExportConfirmationPopupView>();
            Kernel.Unbind<CancelRestoreConfirmationPopupView>();
            Kernel.Unbind<DeleteScanConfirmationPopupView>();
            Kernel.Unbind<AdvancedSearchPopupView>();
            Kernel.Unbind<UnlockContentPopupView>();
            Kernel.Unbind<ConnectiOSTroubleshootPopupView>();
            Kernel.Unbind<DiscountPopupView>();
            Kernel.Unbind<NoMessageFoundOnFirstrunPopupView>();
            Kernel.Unbind<NoDataFoundPopupView>();
            Kernel.Unbind<ScanCompletedPopupView>();
            Kernel.Unbind<ScanCompletedFirstRunPopupView>();
            Kernel.Unbind<NotEnoughFreeSpacePopupView>();
            Kernel.Unbind<ActivationUpgradePopupView>();
            Kernel.Unbind<ForceUpdatePopupView>();
	        Kernel.Unbind<UpdatePopupView>();
            Kernel.Unbind<RestartSoftwareConfirmationPopupView>();
            Kernel.Unbind<ActivationPopupRestrictionView>();
            Kernel.Unbind<ItunesVersionOutOfDateView>();
            Kernel.Unbind<TurnOnFlightModePopupView>();
            Kernel.Unbind<NoUpdateAvailablePopupView>();
            Kernel.Unbind<WhatsIsIncrementalBackupView>();
            Kernel.Unbind<EncryptedDeviceNotCompatibleWithIncBackupView>();
            Kernel.Unbind<GoBackHomeConfirmationPopupView>();
            Kernel.Unbind<NotEnoughFreeSpaceForExportPopupView>();
            // Calls the Ninject base implementation after this module has unbound its views.
            base.Unload();
        }
    }
}
