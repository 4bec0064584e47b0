/*
 * Exposes the shared compatibility catalog and the call that reloads it.
 */
namespace ZALNETRO.DeviceCompatibilityConfigurator
{
    public interface IDeviceCompatibilityProvider
    {
        DeviceCompatibility DeviceCompatibility { get; }
        void LoadDeviceCompatibility();
    }
}
