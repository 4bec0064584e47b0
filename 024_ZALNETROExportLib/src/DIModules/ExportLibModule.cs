using Ninject.Modules;

namespace ZALNETRO.ExportLib.DIModules
{
    /// <summary>
    /// One provider for the application: the export screens share it, and Pause/Resume reach the
    /// running export.
    /// </summary>
    public class ExportLibModule : NinjectModule
    {
        public override void Load()
        {
            Kernel.Bind<IExportDataProvider>().To<ExportDataProvider>().InSingletonScope();
        }
    }
}
