using Ninject.Modules;

namespace ZALNETRO.Utils.DIModules
{
    public class UtilsModule : NinjectModule
    {
        public override void Load()
        {
            // Every resolve returns the one shared instance, whatever scope a consumer expects.
            Bind<IMeasureTimePerformance>().ToMethod(ctx => ScanPerformanceUtils.Instance);
        }
    }
}
