/*
 * Shared holder for the scan description that AdvertViewModel fills before a scan popup.
 */
using ZALNETRO.WcfClient.RecoveryDataServiceReference;

namespace ZALNETRO.Console.ViewModel
{
    public class ScanStateViewModel
    {
        public ScanDescription ScanDescription { get; set; }
    }
}
