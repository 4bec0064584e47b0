using Ninject.Modules;
using ZALNETRO.AppleDevice.Applications;
using ZALNETRO.AppleDevice.Device;
using ZALNETRO.AppleDevice.DeviceDetector;
using ZALNETRO.AppleDevice.Itunes;

namespace ZALNETRO.AppleDevice.DIModules
{
    public class AppleDeviceModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IAppleDeviceManager>().To<AppleDeviceManager>().InSingletonScope();
            Bind<IUsbDeviceDetector>().To<UsbDeviceDetector>().InSingletonScope();
            Bind<IItunesManager>().To<ItunesManager>().InSingletonScope();
            Bind<ITrackiTunesInteraction>().To<TrackiTunesInteraction>().InSingletonScope();
            Bind<IAppleApplicationUtils>().To<AppleApplicationUtils>().InSingletonScope();
        }
    }
}
