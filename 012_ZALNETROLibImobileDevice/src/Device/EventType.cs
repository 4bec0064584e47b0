/*
 * Device arrival and removal kinds, numbered from 1.
 */
namespace ZALNETRO.LibImobileDevice.Device;

public enum EventType
{
    DeviceAdd = 1,
    DeviceRemove = 2,
}
