/*
 * Serializable record of one detected USB device: its system-reported name and manufacturer,
 * numeric USB vendor and product IDs, classified type and identifier.
 */
using System;
using ZALNETRO.Enums;

namespace ZALNETRO.AppleDevice.DeviceDetector.Data
{
    [Serializable]
    public class Device
    {
        public string Name { get; set; }
        public string Manufacturer { get; set; }
        public DeviceType Type { get; set; }
        public ushort VendorId { get; set; }
        public ushort ProductId { get; set; }
        public string DeviceUniqueIdentifier { get; set; }
    }
}
