using Ninject.Modules;

namespace ZALNETRO.DeviceLicenseManagement.DIModules
{
    /// <summary>
    /// Dependency injector for module functionality.
    /// Do not resolve dependencies for the rest of the projects of the solution 
    /// as they will be resolve separately by their own DI classes.
    /// </summary>
    public class DeviceLicenseManagementModule : NinjectModule
    {
        public override void Load()
        {
            // Singleton, so every consumer shares one Licensing instance and its state.
            Bind<ILicensing>().To<Licensing>().InSingletonScope();
        }

        public override void Unload()
        {
            // Unbinds the concrete type, not ILicensing, so the ILicensing binding stays.
            Unbind<Licensing>();
        }
    }
}
