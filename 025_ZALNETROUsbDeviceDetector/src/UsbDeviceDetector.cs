/*
 * Watches Windows Management Instrumentation for Plug and Play devices appearing and disappearing,
 * and lists connected USB devices on demand. Watcher callbacks and enumeration both pass WMI
 * objects through one parser. It keeps only entities whose PnP ID carries a USB vendor and product
 * ID, and the injected compatibility provider classifies the device type. The constructor only
 * prepares the two watchers; nothing arrives until Start, and Stop halts both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ZALNETRO.DeviceCompatibilityConfigurator;
using static ZALNETRO.DeviceCompatibilityConfigurator.DeviceCompatibility;
using ZALNETRO.Enums;
using ZALNETRO.AppleDevice.DeviceDetector.Data;

namespace ZALNETRO.AppleDevice.DeviceDetector
{
    public class UsbDevicePluggedInOutEventArgs : EventArgs
    {
        public Device Device { get; set; }
    }

    public class UsbDeviceDetector: IUsbDeviceDetector
    {
        private readonly ManagementEventWatcher _watcher;
        private readonly ManagementEventWatcher _watcherRem;
        private readonly IDeviceCompatibilityProvider _deviceCompatibilityProvider;
        /// <summary>
        /// For USB\VID_1A2B&amp;PID_0003\XYZ9 this yields vid 1A2B, pid 0003 and serial XYZ9,
        /// case-insensitively; IDs with anything between the PID and the backslash, such as
        /// interface suffixes, don't match.
        /// </summary>
        private static readonly Regex DevicePnpIdRegex = new Regex(@"^USB\\VID_(?<vid>[0-9A-F]{4})&PID_(?<pid>[0-9A-F]{4})\\(?<serial>.+)$", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        public event EventHandler<UsbDevicePluggedInOutEventArgs> UsbDevicePluggedIn;
        public event EventHandler<UsbDevicePluggedInOutEventArgs> UsbDevicePluggedOut;

        public UsbDeviceDetector(IDeviceCompatibilityProvider deviceCompatibilityProvider)
        {
            _deviceCompatibilityProvider = deviceCompatibilityProvider;

            _watcher = new ManagementEventWatcher();
            // WITHIN 2 makes WMI poll every two seconds, so a notification can lag the arrival by
            // up to that interval.
            var queryPlug = new WqlEventQuery("SELECT * FROM __InstanceCreationEvent WITHIN 2 WHERE TargetInstance ISA 'Win32_PnPEntity'");
            _watcher.EventArrived += (s, e) => WatcherEventArrived(e, true);
            _watcher.Query = queryPlug;

            _watcherRem = new ManagementEventWatcher();
            var queryPlugOut = new WqlEventQuery("SELECT * FROM __InstanceDeletionEvent WITHIN 2 WHERE TargetInstance ISA 'Win32_PnPEntity'");
            _watcherRem.EventArrived += (s, e) => WatcherEventArrived(e, false);
            _watcherRem.Query = queryPlugOut;
        }

        /// <summary>
        /// Runs on WMI's callback thread, not the caller's; exceptions from parsing or from a
        /// subscriber's handler are swallowed here.
        /// </summary>
        private void WatcherEventArrived(EventArrivedEventArgs e, bool isPlugIn)
        {
            try
            {
                var device = TryParseDeviceFromManagementObject(e.NewEvent);
                if (device == null) return;

                var args = new UsbDevicePluggedInOutEventArgs { Device = device };
                if (isPlugIn)
                    OnUsbDevicePluggedIn(args);
                else
                    OnUsbDevicePluggedOut(args);
            }
            catch { /* ignore */ }
        }

        /// <summary>
        /// A raw Win32_PnPEntity, as enumeration returns it, is parsed directly; a creation or
        /// deletion event is unwrapped to its TargetInstance and parsed by one recursive call;
        /// anything else gives null.
        /// </summary>
        private Device TryParseDeviceFromManagementObject(ManagementBaseObject mo)
        {
            var className = mo.ClassPath.ClassName;

            if (className == "Win32_PnPEntity")
            {
                var pnpId = (string)mo["PnPDeviceID"];
                var m = DevicePnpIdRegex.Match(pnpId);
                if (!m.Success) { return null; }

                var name = (string)mo["Name"];
                var manufacturer = (string)mo["Manufacturer"];
                // Exactly four hex digits always fit a ushort: 1A2B becomes 6699, and FFFF gives
                // the maximum of 65535.
                var vid = ushort.Parse(m.Groups["vid"].Value, System.Globalization.NumberStyles.HexNumber);
                var pid = ushort.Parse(m.Groups["pid"].Value, System.Globalization.NumberStyles.HexNumber);
                var serial = m.Groups["serial"].Value;
                return new Device
                {
                    VendorId = vid,
                    ProductId = pid,
                    Type = DetectDeviceType(vid, pid),
                    DeviceUniqueIdentifier = serial,
                    Name = name,
                    Manufacturer = manufacturer
                };
            }
            else if (className == "__InstanceCreationEvent" || className == "__InstanceDeletionEvent")
            {
                // Dig into TargetInstance
                var target = (ManagementBaseObject)mo["TargetInstance"];
                return TryParseDeviceFromManagementObject(target);
            }
            return null;
        }

        private DeviceType DetectDeviceType(ushort vid, ushort pid)
        {
            // Compatibility data is loaded lazily, on the first classification that finds its OS
            // list null.
            if (_deviceCompatibilityProvider.DeviceCompatibility.Oses == null)
            {
                _deviceCompatibilityProvider.LoadDeviceCompatibility();
            }
            var realOs = _deviceCompatibilityProvider.DeviceCompatibility.GetOs(vid, pid);
            // A VID/PID pair the compatibility data doesn't know is reported as Other.
            if (realOs == null)
            {
                return DeviceType.Other;
            }

            var osType = _deviceCompatibilityProvider.DeviceCompatibility.GetOsType(realOs);
            // Every OS type other than Android is classified as Iphone.
            return osType == OsType.Android ? DeviceType.Android : DeviceType.Iphone;
        }

        public void Start()
        {
            _watcher.Start();
            _watcherRem.Start();
        }
        public void Stop()
        {
            _watcher.Stop();
            _watcherRem.Stop();
        }

        /// <summary>
        /// Queries WMI on a worker thread.
        /// </summary>
        public Task<IEnumerable<Device>> EnumerateDevices()
        {
            // WQL receives USB\\%, whose escaped backslash selects only IDs starting with USB\;
            // the regex narrows further.
            var searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_PnPEntity WHERE PNPDeviceID LIKE 'USB\\\\%'");
            // ToList runs the query and parsing inside the task, so awaiting covers the WMI work;
            // non-matching entities are dropped.
            return Task.Run(() => (IEnumerable<Device>)searcher.Get().Cast<ManagementObject>()
                .Select(TryParseDeviceFromManagementObject)
                .Where(d => d != null).ToList());
        }

        /// <summary>
        /// With no subscribers nothing happens; subclasses can override to intercept.
        /// </summary>
        protected virtual void OnUsbDevicePluggedIn(UsbDevicePluggedInOutEventArgs e)
        {
            UsbDevicePluggedIn?.Invoke(this, e);
        }
        protected virtual void OnUsbDevicePluggedOut(UsbDevicePluggedInOutEventArgs e)
        {
            UsbDevicePluggedOut?.Invoke(this, e);
        }
    }
}
