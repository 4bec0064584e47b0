using System.Linq;
using Xunit;
using ZALNETRO.Enums;
using ZALNETRO.Enums.RecoveryLibWrapper;

namespace Tests.Foundation
{
    public class ScanTypeExtTests
    {
        [Fact]
        public void GetScanTypesYieldsSingleFlagsOnceInOrder()
        {
            Assert.Equal(new[] { ScanType.Messages, ScanType.Photo }, (ScanType.Photo | ScanType.Messages).GetScanTypes().ToArray());
            var all = ScanType.All.GetScanTypes().ToList();
            Assert.Equal(12, all.Distinct().Count());
            Assert.Equal(12, all.Count);
            Assert.DoesNotContain(ScanType.All, all);
        }

        [Fact]
        public void EveryDeviceTypeTheConsoleStartsTheToolWithNamesItsApplication()
        {
            Assert.Equal(ApplicationNames.IosRecovery, DeviceType.Iphone.GetAppName());
            Assert.Equal(ApplicationNames.IosRecovery, DeviceType.IOSRecovery.GetAppName());
            Assert.Equal(ApplicationNames.AndroidRecovery, DeviceType.Android.GetAppName());
            Assert.Equal(ApplicationNames.SdCardRecovery, DeviceType.SdCard.GetAppName());
            Assert.Equal(ApplicationNames.Unknown, DeviceType.WindowsPhone.GetAppName());
        }
    }
}
